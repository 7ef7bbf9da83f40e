/*
 * Bridges a Java BookmarkProvider object and the managed IBookmarkProvider interface in both
 * directions. Calls from .NET go through the properties and methods, which look up a JNI method ID
 * on first use against the class reference cached at construction, then call into Java on this
 * object's handle. Calls from Java arrive at the static n_ methods, which find the managed peer
 * for the Java receiver and forward to its interface member, converting arguments and results
 * between JNI handles and managed wrappers. Validate must run before base construction, and
 * class_ref must be set before any member call, since every GetMethodID here uses it.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.OS;
using Java.IO;
using ReactiveX;
using System.Collections.Generic;


namespace EvviRa.Bookmarks {
	/// <summary>
	/// Wraps a Java BookmarkProvider so .NET code can call it as IBookmarkProvider. Each member
	/// caches a delegate for Java-to-.NET calls and a method ID for .NET-to-Java calls.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/evvira/bookmarks/BookmarkProvider", DoNotGenerateAcw=true)]
	internal class IBookmarkProviderInvoker : Java.Lang.Object, global::EvviRa.Bookmarks.IBookmarkProvider {
		/// <summary>
		/// Global reference to this Java object's runtime class, set in the constructor and cleared
		/// in Dispose. It is the class passed to every GetMethodID lookup and is also returned as
		/// ThresholdClass. After Dispose it holds IntPtr.Zero.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Returns the managed peer for a Java handle, typed as IBookmarkProvider. The transfer
		/// value decides what happens to the caller's reference. The new modifier hides the base
		/// GetObject so that callers get the interface type.
		/// </summary>
		public static new EvviRa.Bookmarks.IBookmarkProvider? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle whose Java object is not a BookmarkProvider before the base constructor
		/// takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// java_class_ref is the BookmarkProvider class held by _members, so any Java object
			// that is an instance of it passes, not only one exact class.
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + Android.Runtime.JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.evvira.bookmarks.BookmarkProvider'.");
			// Returning the same handle lets Validate be used inline as the base constructor
			// argument.
			return handle;
		}

		/// <summary>
		/// Deletes the cached global class reference once. Zeroing it makes a repeated Dispose
		/// harmless.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// base.Dispose runs on every path, whether or not a class reference was held.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Two class references are in play: java_class_ref is the BookmarkProvider class used for
		/// the type check, while class_ref is the concrete class of this particular object, used
		/// for method ID lookups.
		/// </summary>
		public IBookmarkProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Caches the runtime class as a global reference, because a local reference does not
			// outlive the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is deleted as soon as it has been promoted, so only the global
			// one survives the constructor.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so one delegate is shared by all invokers. It stays null until
		/// GetGetBookmarksHandler first runs.
		/// </summary>
		static Delegate? cb_getBookmarks;
#pragma warning disable 0169
		/// <summary>
		/// Caching the delegate in a static field keeps it reachable for as long as Java may call
		/// it.
		/// </summary>
		static Delegate GetGetBookmarksHandler ()
		{
			// The cast to _JniMarshal_PP_L fixes the native shape: a JNI environment and a
			// receiver pointer in, one object reference out, matching getBookmarks().
			if (cb_getBookmarks == null)
				cb_getBookmarks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBookmarks);
			return cb_getBookmarks;
		}

		/// <summary>
		/// Returns a new local reference to a Java copy of the list. The JNI caller owns that
		/// reference.
		/// </summary>
		static IntPtr n_GetBookmarks (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the receiver reference owned by the JNI caller. Only a lookup
			// of the managed peer is done.
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JavaList<global::EvviRa.Bookmarks.Bookmark>.ToLocalJniHandle (__this.Bookmarks);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the getBookmarks method ID. IntPtr.Zero means it has not been
		/// looked up yet. It is resolved against this object's class_ref, so each invoker does its
		/// own first lookup.
		/// </summary>
		IntPtr id_getBookmarks;
		/// <summary>
		/// Each read calls Java getBookmarks again and wraps the java.util.List it returns. The
		/// result is a list wrapper over Java data, not a managed copy.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::EvviRa.Bookmarks.Bookmark> Bookmarks {
			get {
				if (id_getBookmarks == IntPtr.Zero)
					id_getBookmarks = JNIEnv.GetMethodID (class_ref, "getBookmarks", "()Ljava/util/List;");
				// TransferLocalRef hands the returned local reference to the wrapper list, which
				// then releases it.
				return global::Android.Runtime.JavaList<global::EvviRa.Bookmarks.Bookmark>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getBookmarks), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for Java calls into getBookmarksAsync. It is created lazily, in the same
		/// way as the other cb_ fields.
		/// </summary>
		static Delegate? cb_getBookmarksAsync;
#pragma warning disable 0169
		static Delegate GetGetBookmarksAsyncHandler ()
		{
			// _JniMarshal_PP_L: receiver in and object reference out, matching the Observable
			// return type.
			if (cb_getBookmarksAsync == null)
				cb_getBookmarksAsync = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBookmarksAsync);
			return cb_getBookmarksAsync;
		}

		static IntPtr n_GetBookmarksAsync (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference to the managed Observable's Java
			// peer, and the JNI caller then owns it.
			return JNIEnv.ToLocalJniHandle (__this.BookmarksAsync);
		}
#pragma warning restore 0169

		IntPtr id_getBookmarksAsync;
		/// <summary>
		/// The descriptor ()Lio/reactivex/Observable; must match the Java return type exactly, or
		/// the method lookup fails.
		/// </summary>
		public unsafe global::ReactiveX.Observable BookmarksAsync {
			get {
				if (id_getBookmarksAsync == IntPtr.Zero)
					id_getBookmarksAsync = JNIEnv.GetMethodID (class_ref, "getBookmarksAsync", "()Lio/reactivex/Observable;");
				// The Observable wrapper takes ownership of the local reference returned by
				// getBookmarksAsync.
				return global::Java.Lang.Object.GetObject<global::ReactiveX.Observable> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getBookmarksAsync), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_hasUnsavedChanges;
#pragma warning disable 0169
		static Delegate GetHasUnsavedChangesHandler ()
		{
			// _JniMarshal_PP_Z declares a boolean result, so the managed bool maps directly to the
			// Java boolean.
			if (cb_hasUnsavedChanges == null)
				cb_hasUnsavedChanges = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasUnsavedChanges);
			return cb_hasUnsavedChanges;
		}

		static bool n_HasUnsavedChanges (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed property value goes back to Java as its boolean result with no further
			// conversion.
			return __this.HasUnsavedChanges;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasUnsavedChanges. Z in its descriptor is the JNI code for boolean.
		/// </summary>
		IntPtr id_hasUnsavedChanges;
		public unsafe bool HasUnsavedChanges {
			get {
				if (id_hasUnsavedChanges == IntPtr.Zero)
					id_hasUnsavedChanges = JNIEnv.GetMethodID (class_ref, "hasUnsavedChanges", "()Z");
				// The method ID is looked up once per instance, and every later call reuses it.
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_hasUnsavedChanges);
			}
		}

		static Delegate? cb_addBookmark_Lcom_evvira_bookmarks_Bookmark_;
#pragma warning disable 0169
		static Delegate GetAddBookmark_Lcom_evvira_bookmarks_Bookmark_Handler ()
		{
			// _JniMarshal_PPL_Z: receiver plus one object argument in, boolean out.
			if (cb_addBookmark_Lcom_evvira_bookmarks_Bookmark_ == null)
				cb_addBookmark_Lcom_evvira_bookmarks_Bookmark_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_AddBookmark_Lcom_evvira_bookmarks_Bookmark_);
			return cb_addBookmark_Lcom_evvira_bookmarks_Bookmark_;
		}

		static bool n_AddBookmark_Lcom_evvira_bookmarks_Bookmark_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java Bookmark argument is wrapped without taking ownership, so the JNI caller
			// keeps its reference. A null Java argument yields null here, because the ! operator
			// only silences the nullable warning.
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.Bookmark> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The managed AddBookmark result is returned to Java unchanged as its boolean.
			return __this.AddBookmark (p0);
		}
#pragma warning restore 0169

		IntPtr id_addBookmark_Lcom_evvira_bookmarks_Bookmark_;
		public unsafe bool AddBookmark (global::EvviRa.Bookmarks.Bookmark p0)
		{
			if (id_addBookmark_Lcom_evvira_bookmarks_Bookmark_ == IntPtr.Zero)
				id_addBookmark_Lcom_evvira_bookmarks_Bookmark_ = JNIEnv.GetMethodID (class_ref, "addBookmark", "(Lcom/evvira/bookmarks/Bookmark;)Z");
			// stackalloc keeps the one-element JNI argument array on the stack for this call only,
			// so no heap allocation or pinning is needed.
			JValue* __args = stackalloc JValue [1];
			// A null bookmark is passed to Java as a null reference and is not rejected here. How
			// null is handled is up to the Java implementation.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The boolean result comes straight from Java addBookmark.
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_addBookmark_Lcom_evvira_bookmarks_Bookmark_, __args);
			return __ret;
		}

		static Delegate? cb_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
#pragma warning disable 0169
		static Delegate GetAddBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_Handler ()
		{
			// _JniMarshal_PPL_L: one object argument in, and a Completable reference out.
			if (cb_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ == null)
				cb_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_);
			return cb_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
		}

		static IntPtr n_AddBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.Bookmark> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The Completable's Java peer is returned as a new local reference, which the JNI
			// caller owns.
			return JNIEnv.ToLocalJniHandle (__this.AddBookmarkAsync (p0));
		}
#pragma warning restore 0169

		IntPtr id_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
		public unsafe global::ReactiveX.Completable AddBookmarkAsync (global::EvviRa.Bookmarks.Bookmark p0)
		{
			if (id_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ == IntPtr.Zero)
				id_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ = JNIEnv.GetMethodID (class_ref, "addBookmarkAsync", "(Lcom/evvira/bookmarks/Bookmark;)Lio/reactivex/Completable;");
			// Arguments are passed as in AddBookmark: a null bookmark becomes a null Java
			// reference.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Returns the Completable from Java. The async operation runs only as the Java
			// Completable defines.
			return global::Java.Lang.Object.GetObject<global::ReactiveX.Completable> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_addBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
#pragma warning disable 0169
		static Delegate GetAddBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_Handler ()
		{
			// _JniMarshal_PPL_V: one object argument in and no return value, matching the void
			// Java method.
			if (cb_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ == null)
				cb_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_);
			return cb_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
		}

		static void n_AddBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming listener may be a Java object or a managed implementor. GetObject
			// returns the existing managed peer, or creates an invoker for a foreign Java object.
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProviderBookmarkListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Registration is forwarded as given. Nothing here tracks listeners, so duplicate or
			// unmatched registrations are left to the provider.
			__this.AddBookmarkListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
		/// <summary>
		/// The listener must be a Java.Lang.Object, because the cast in the argument line throws
		/// InvalidCastException for any other IBookmarkProviderBookmarkListener implementation.
		/// </summary>
		public unsafe void AddBookmarkListener (global::EvviRa.Bookmarks.IBookmarkProviderBookmarkListener p0)
		{
			if (id_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ == IntPtr.Zero)
				id_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ = JNIEnv.GetMethodID (class_ref, "addBookmarkListener", "(Lcom/evvira/bookmarks/BookmarkProvider$BookmarkListener;)V");
			JValue* __args = stackalloc JValue [1];
			// The Java provider receives the listener's own handle. Removing the listener later
			// needs the same Java object, not an equal wrapper.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallVoidMethod returns nothing, so no managed result confirms that the listener was
			// added.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_addBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_, __args);
		}

		static Delegate? cb_removeBookmark_Lcom_evvira_bookmarks_Bookmark_;
#pragma warning disable 0169
		static Delegate GetRemoveBookmark_Lcom_evvira_bookmarks_Bookmark_Handler ()
		{
			// Created lazily on first request and reused afterwards, like the add handler.
			if (cb_removeBookmark_Lcom_evvira_bookmarks_Bookmark_ == null)
				cb_removeBookmark_Lcom_evvira_bookmarks_Bookmark_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_RemoveBookmark_Lcom_evvira_bookmarks_Bookmark_);
			return cb_removeBookmark_Lcom_evvira_bookmarks_Bookmark_;
		}

		static bool n_RemoveBookmark_Lcom_evvira_bookmarks_Bookmark_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unwrapped without ownership, so the Java argument reference stays with the JNI
			// caller.
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.Bookmark> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return __this.RemoveBookmark (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for removeBookmark. The descriptor takes a Bookmark and returns a boolean.
		/// </summary>
		IntPtr id_removeBookmark_Lcom_evvira_bookmarks_Bookmark_;
		public unsafe bool RemoveBookmark (global::EvviRa.Bookmarks.Bookmark p0)
		{
			if (id_removeBookmark_Lcom_evvira_bookmarks_Bookmark_ == IntPtr.Zero)
				id_removeBookmark_Lcom_evvira_bookmarks_Bookmark_ = JNIEnv.GetMethodID (class_ref, "removeBookmark", "(Lcom/evvira/bookmarks/Bookmark;)Z");
			JValue* __args = stackalloc JValue [1];
			// A null bookmark is passed through as a null Java reference.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Java removeBookmark's boolean is returned as is. What true and false mean is set by
			// the Java implementation.
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_removeBookmark_Lcom_evvira_bookmarks_Bookmark_, __args);
			return __ret;
		}

		static Delegate? cb_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
#pragma warning disable 0169
		static Delegate GetRemoveBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_Handler ()
		{
			// _JniMarshal_PPL_L: one bookmark argument in, and a Completable reference out.
			if (cb_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ == null)
				cb_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RemoveBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_);
			return cb_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
		}

		static IntPtr n_RemoveBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.Bookmark> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The managed Completable result goes back to Java as a new local reference, which the
			// JNI caller owns.
			return JNIEnv.ToLocalJniHandle (__this.RemoveBookmarkAsync (p0));
		}
#pragma warning restore 0169

		IntPtr id_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_;
		public unsafe global::ReactiveX.Completable RemoveBookmarkAsync (global::EvviRa.Bookmarks.Bookmark p0)
		{
			if (id_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ == IntPtr.Zero)
				id_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_ = JNIEnv.GetMethodID (class_ref, "removeBookmarkAsync", "(Lcom/evvira/bookmarks/Bookmark;)Lio/reactivex/Completable;");
			// The argument array lives only for this call, which is enough because JNI reads it
			// synchronously.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// TransferLocalRef lets the Completable wrapper release the local reference returned
			// by the call.
			return global::Java.Lang.Object.GetObject<global::ReactiveX.Completable> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_removeBookmarkAsync_Lcom_evvira_bookmarks_Bookmark_, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
#pragma warning disable 0169
		static Delegate GetRemoveBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_Handler ()
		{
			// Same delegate shape as the add listener handler: one object argument and no return
			// value.
			if (cb_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ == null)
				cb_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_);
			return cb_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
		}

		static void n_RemoveBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// When the listener already has a managed peer, GetObject returns that same instance,
			// which lets a managed provider match it by reference.
			var p0 = global::Java.Lang.Object.GetObject<EvviRa.Bookmarks.IBookmarkProviderBookmarkListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveBookmarkListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_;
		public unsafe void RemoveBookmarkListener (global::EvviRa.Bookmarks.IBookmarkProviderBookmarkListener p0)
		{
			if (id_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ == IntPtr.Zero)
				id_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_ = JNIEnv.GetMethodID (class_ref, "removeBookmarkListener", "(Lcom/evvira/bookmarks/BookmarkProvider$BookmarkListener;)V");
			JValue* __args = stackalloc JValue [1];
			// Java matches the listener to remove by its Java reference, so the caller must pass
			// the same wrapper instance used to add it.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The void call gives no managed signal of whether a matching listener was found.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeBookmarkListener_Lcom_evvira_bookmarks_BookmarkProvider_BookmarkListener_, __args);
		}

		/// <summary>
		/// Binds this invoker's JNI member lookups to the Java BookmarkProvider type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvira/bookmarks/BookmarkProvider", typeof (IBookmarkProviderInvoker));

		/// <summary>
		/// Exposes the shared _members, so base-class JNI helpers resolve members against
		/// BookmarkProvider. The attributes hide the property from debugger and editor listings.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// Handle of the BookmarkProvider class held by _members. It is used only by Validate for
		/// the instance check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the per-instance concrete class, so base helpers use the same class as the
		/// method ID lookups here. It is IntPtr.Zero after Dispose.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override unsafe global::System.IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type registered in _members, which is IBookmarkProviderInvoker.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override unsafe global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

	}
}
