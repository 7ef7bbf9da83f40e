/*
 * Managed object that Java calls back as a bookmark listener. Its constructor creates the matching
 * Java instance, and each of the two callbacks wraps its argument in event args and raises the
 * matching handler field with the stored sender.
 */
using Android.Runtime;
using Java.IO;
using System;
using System.Collections.Generic;

namespace EvviRa.Bookmarks {
	[global::Android.Runtime.RegisterAttribute ("mono/com/evvira/bookmarks/BookmarkProvider_BookmarkListenerImplementor")]
	internal sealed class IBookmarkProviderBookmarkListenerImplementor : global::Java.Lang.Object, global::EvviRa.Bookmarks.IBookmarkProviderBookmarkListener {
		object sender;
		
		/// <summary>
		/// The Java instance is created with the no-argument constructor before the sender is
		/// stored; every raised event reports that sender.
		/// </summary>
		public IBookmarkProviderBookmarkListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evvira/bookmarks/BookmarkProvider_BookmarkListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}
		
		public void OnBookmarkAdded (Bookmark bookmark)
		{
			// Copying the field first means an unsubscribe between the null check and the call
			// cannot leave a null delegate to invoke.
			var callback = OnBookmarkAddedHandler;
			if (callback != null)
				callback (sender, new BookmarkAddedEventArgs (bookmark));
		}
		public void OnBookmarksChanged (global::System.Collections.Generic.IList<EvviRa.Bookmarks.Bookmark> p0)
		{
			var callback = OnBookmarksChangedHandler;
			if (callback != null)
				callback (sender, new BookmarksChangedEventArgs (p0));
		}
		internal static bool __IsEmpty (IBookmarkProviderBookmarkListenerImplementor value)
		{
			return value.OnBookmarkAddedHandler == null && value.OnBookmarksChangedHandler == null;
		}
		public EventHandler<BookmarkAddedEventArgs>? OnBookmarkAddedHandler;

		public EventHandler<BookmarksChangedEventArgs>? OnBookmarksChangedHandler;
	}
}
