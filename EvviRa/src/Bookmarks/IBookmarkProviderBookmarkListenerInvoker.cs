/*
 * Wraps a Java object that implements the bookmark listener interface so managed code can call it,
 * and routes calls coming from Java to a managed listener. Construction validates the handle's
 * type and keeps the object's class alive with a global reference, which Dispose releases.
 * Outgoing OnBookmarksChanged calls use that class to look up the method ID once, then pass the
 * list across JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.OS;
using Java.IO;


namespace EvviRa.Bookmarks {
	[global::Android.Runtime.RegisterAttribute ("com/evvira/bookmarks/BookmarkProvider$BookmarkListener", DoNotGenerateAcw=true)]
	internal class IBookmarkProviderBookmarkListenerInvoker : Java.Lang.Object, global::EvviRa.Bookmarks.IBookmarkProviderBookmarkListener {
		IntPtr class_ref;
		public static new EvviRa.Bookmarks.IBookmarkProviderBookmarkListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProviderBookmarkListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle, so a Java object of the wrong type
		/// fails with InvalidCastException instead of producing a wrapper.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + Android.Runtime.JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.evvira.bookmarks.BookmarkProvider.BookmarkListener'.");
			return handle;
		}

		/// <summary>
		/// Zeroing the field after deleting it means a repeated Dispose skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IBookmarkProviderBookmarkListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference from GetObjectClass is local and stops being valid once the
			// current JNI frame ends, so it is promoted to a global reference and the local one is
			// freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onBookmarksChanged_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the marshalling delegate on the first request and returns the cached one
		/// afterwards.
		/// </summary>
		static Delegate GetOnBookmarksChanged_Ljava_util_List_Handler ()
		{
			if (cb_onBookmarksChanged_Ljava_util_List_ == null)
				cb_onBookmarksChanged_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBookmarksChanged_Ljava_util_List_);
			return cb_onBookmarksChanged_Ljava_util_List_;
		}

		/// <summary>
		/// Entry point for Java calling onBookmarksChanged. It finds the managed listener for the
		/// Java object, wraps the incoming list without taking ownership of either handle, and
		/// forwards to that listener's OnBookmarksChanged.
		/// </summary>
		static void n_OnBookmarksChanged_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProviderBookmarkListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Android.Runtime.JavaList<EvviRa.Bookmarks.Bookmark>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBookmarksChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onBookmarksChanged_Ljava_util_List_;
		public unsafe void OnBookmarksChanged (global::System.Collections.Generic.IList<global::EvviRa.Bookmarks.Bookmark> p0)
		{
			// The method ID is looked up on first use against class_ref and cached in this
			// instance.
			if (id_onBookmarksChanged_Ljava_util_List_ == IntPtr.Zero)
				id_onBookmarksChanged_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onBookmarksChanged", "(Ljava/util/List;)V");
			// The list becomes a new local reference, deleted right after the call so that
			// repeated calls do not pile up local references.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::EvviRa.Bookmarks.Bookmark>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBookmarksChanged_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvira/bookmarks/BookmarkProvider$BookmarkListener", typeof (IBookmarkProviderBookmarkListenerInvoker));

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// Class handle of the registered Java interface, which Validate checks each incoming
		/// handle against.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override unsafe global::System.IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override unsafe global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

	}
}
