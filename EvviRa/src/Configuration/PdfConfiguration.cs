/*
 * Wraps a Java PDF configuration class and its nested builder for managed code over JNI, so C# can
 * build configurations and can also subclass the abstract configuration. Each Builder method packs
 * its arguments into a JniArgumentValue block and calls the Java builder method with the same name
 * and JNI signature through the static _members table. It then wraps the returned Java builder so
 * calls can be chained until Build returns a PdfConfiguration wrapper. In the other direction,
 * each abstract or virtual configuration member has a Register attribute naming a static
 * Get...Handler method. That method creates a delegate to an n_ method and caches it in a cb_
 * field; when Java calls the member, the n_ method finds the managed instance, reads the member
 * and converts the result to a JNI value. Every member lookup goes through _members, so that field
 * must be initialised before anything here touches the Java class.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Util;
using EvviRa.Annotations;
using EvviRa.Configuration.Annotations;
using EvviRa.Configuration.Forms;
using EvviRa.Configuration.Page;
using EvviRa.Configuration.Signatures;
using EvviRa.Configuration.Theming;
using EvviRa.Signatures;
using EvviRa.UI.SpecialMode.Controller;
using EvviRa.Utils;

namespace EvviRa.Configuration {
	/// <summary>
	/// <para>Base class for a <c>PdfConfiguration</c>. </para>
	/// </summary>
	[global::Android.Runtime.Register ("com/evvira/configuration/PdfConfiguration", DoNotGenerateAcw=true)]
	public abstract class PdfConfiguration : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// The JNI class handle of the Java configuration class, read from the shared peer-member
		/// table rather than looked up again; it is only valid after the static _members
		/// initialiser has run.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the member table for this class, so that every call made through a
		/// PdfConfiguration instance resolves method and field IDs against the Java configuration
		/// class and not against a subclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
		        Justification = "Derived type's members are preserved.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for, so the runtime can tell a plain wrapper from a
		/// managed subclass when it dispatches calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
		        Justification = "Derived type's members are preserved.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed half of the threshold pair: the managed type recorded in _members, which is
		/// PdfConfiguration itself, not the runtime type of the instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
		        Justification = "Derived type's members are preserved.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Central lookup table for the Java class, keyed by its JNI name with slashes. Instance
		/// calls, static field reads and constructor calls in this class all pass through it, so
		/// the JNI class name here must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvira/configuration/PdfConfiguration", typeof (PdfConfiguration));

		/// <summary>
		/// <para>Building class for the PdfConfiguration. </para>
		/// </summary>
		[global::Android.Runtime.Register ("com/evvira/configuration/PdfConfiguration$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Builder keeps its own class handle because it maps to the nested Java class, whose
			/// JNI name uses a $ separator rather than a dot.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the runtime at the Builder's own member table, so builder calls are resolved
			/// against the nested Java builder class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "Derived type's members are preserved.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The Java class used as the dispatch threshold for builder wrappers; since Builder is
			/// sealed, no managed subclass can ever sit beneath it.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "Derived type's members are preserved.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed half of the Builder threshold pair, taken from the same member table as the
			/// class handle so the two cannot disagree.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "Derived type's members are preserved.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Member table for the Java builder; every setter below looks its method up here by
			/// the string in its __id constant.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvira/configuration/PdfConfiguration$Builder", typeof (PdfConfiguration.Builder));

			/// <summary>
			/// Used when the runtime wraps a Java builder it did not create here, for example the
			/// builder object a Java setter returns; it only records the handle and its ownership
			/// and runs no Java constructor.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/constructor[@name='PdfConfiguration.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "No interface methods are called.")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java object already exists for this managed instance,
				// as when the runtime activates the wrapper from a Java-created object, so
				// creating a second Java builder is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Creation is split into a start and a finish step so the managed wrapper is bound
				// to its Java object before the Java no-argument constructor completes.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef lets the wrapper take over the local reference from the start
				// step and hold its own reference from then on, so this constructor deletes
				// nothing itself.
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the "()V" signature, which must match the one given
				// to StartCreateInstance; a mismatch would pair the object with the wrong
				// constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/constructor[@name='PdfConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.PdfConfiguration']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/evvira/configuration/PdfConfiguration;)V", "")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "No interface methods are called.")]
			public unsafe Builder (global::EvviRa.Configuration.PdfConfiguration configuration) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// As in the no-argument constructor, an instance that already has a Java handle is
				// left alone, so the configuration argument is ignored on that path.
				if (Handle != IntPtr.Zero)
					return;

				// The try block exists only so the finally can keep the configuration wrapper
				// alive for the whole two-step construction, even if either step throws.
				try {
					// One argument slot holds the configuration handle for the constructor with
					// signature (Lcom/evvira/configuration/PdfConfiguration;)V.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null configuration is sent as IntPtr.Zero, so Java receives null and the
					// Java constructor decides what that means; otherwise the wrapper's own handle
					// is borrowed, without creating a new reference.
					__args [0] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
					// The argument block must be passed to the start step as well as the finish
					// step, because the Java constructor that takes a configuration needs it.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvira/configuration/PdfConfiguration;)V", GetType (), __args);
					SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
					// Uses the same signature and the same argument block as the start step, so
					// both steps refer to the one-argument Java constructor.
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvira/configuration/PdfConfiguration;)V", this, __args);
				} finally {
					// Keeps the configuration wrapper reachable until both creation steps have
					// returned; otherwise it could be collected and its borrowed handle released
					// while Java is still reading it.
					global::System.GC.KeepAlive (configuration);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='allowMultipleBookmarksPerPage' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("allowMultipleBookmarksPerPage", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder AllowMultipleBookmarksPerPage (bool allowed)
			{
				// The __id key joins the Java method name and its JNI signature: (Z) is one
				// boolean parameter, and the part after the parenthesis says the Java method
				// returns a PdfConfiguration$Builder. A typo in either half shows up as a failed
				// method lookup at run time, not at compile time.
				const string __id = "allowMultipleBookmarksPerPage.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				// One stack slot holds the single boolean; the stackalloc block lives only until
				// this method returns, which is after the JNI call has finished reading it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (allowed);
				// Abstract-style invocation dispatches through the Java object's own class. That
				// is all this method needs, because Builder is sealed and no managed subclass can
				// override these calls.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned local reference to the wrapper lookup, so no
				// DeleteLocalRef follows. If Java returns the same builder object, the lookup
				// finds this existing wrapper, and chained calls keep working on one Java builder.
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='animateScrollOnEdgeTaps' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("animateScrollOnEdgeTaps", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder AnimateScrollOnEdgeTaps (bool enabled)
			{
				// Same shape as the bookmark setter: a single jboolean under signature (Z), passed
				// on unchanged, with no managed-side check before it reaches Java.
				const string __id = "animateScrollOnEdgeTaps.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The chained result is whatever builder Java hands back, wrapped again; callers
				// should keep using the returned builder rather than assume it is this instance.
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='annotationReplyFeatures' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.annotations.AnnotationReplyFeatures']]"
			[Register ("annotationReplyFeatures", "(Lcom/evvira/configuration/annotations/AnnotationReplyFeatures;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder AnnotationReplyFeatures (global::EvviRa.Configuration.Annotations.AnnotationReplyFeatures annotationReplyFeatures)
			{
				// Object arguments travel as JNI handles. A null AnnotationReplyFeatures is sent
				// as IntPtr.Zero, a Java null, so whether null is accepted is up to the Java
				// method.
				const string __id = "annotationReplyFeatures.(Lcom/evvira/configuration/annotations/AnnotationReplyFeatures;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The cast to Java.Lang.Object only reaches the wrapper's Handle. That handle
					// is borrowed rather than a new reference, which is why no DeleteLocalRef
					// appears in the finally block.
					__args [0] = new JniArgumentValue ((annotationReplyFeatures == null) ? IntPtr.Zero : ((global::Java.Lang.Object) annotationReplyFeatures).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the argument wrapper reachable until the JNI call has returned;
					// without this, the wrapper could be collected and its handle released while
					// Java is still using the argument.
					global::System.GC.KeepAlive (annotationReplyFeatures);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='automaticallyGenerateLinks' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("automaticallyGenerateLinks", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder AutomaticallyGenerateLinks (bool automaticallyGenerateLinks)
			{
				// Signature (Z): the flag goes to Java as a jboolean exactly as given, and the
				// Java method of the same name receives it.
				const string __id = "automaticallyGenerateLinks.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (automaticallyGenerateLinks);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='autosaveEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("autosaveEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder AutosaveEnabled (bool isAutosaveEnabled)
			{
				// The managed parameter name differs from the Java method name autosaveEnabled;
				// only the Java name in __id matters for the lookup.
				const string __id = "autosaveEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isAutosaveEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='backgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("backgroundColor", "(I)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder BackgroundColor (int backgroundColor)
			{
				// (I) is one 32-bit Java int. A packed color such as 0xFF000000, which is
				// -16777216 as a signed int, reaches Java as the same bits with no conversion or
				// range check here.
				const string __id = "backgroundColor.(I)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (backgroundColor);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/evvira/configuration/PdfConfiguration;", "")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			        Justification = "No interface methods are called.")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration Build ()
			{
				// Build has no parameters, so null replaces the argument block. The signature's
				// return type is the outer PdfConfiguration class, not the builder, so this is
				// where a chain of setter calls ends.
				const string __id = "build.()Lcom/evvira/configuration/PdfConfiguration;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The configuration wrapper takes over the returned local reference and holds its
				// own reference to the Java object, so it stays valid if the builder is discarded
				// afterwards.
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='defaultSigner' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("defaultSigner", "(Ljava/lang/String;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DefaultSigner (string? signerIdentifier)
			{
				// A managed string cannot be passed as a JNI argument directly, so
				// JNIEnv.NewString first makes a Java string local reference from
				// signerIdentifier.
				const string __id = "defaultSigner.(Ljava/lang/String;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				// This reference is owned by this method, unlike the borrowed handles used for
				// wrapper arguments, so it has to be freed explicitly once the call is done.
				IntPtr native_signerIdentifier = JNIEnv.NewString (signerIdentifier);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_signerIdentifier);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting the string's local reference in finally runs whether the call
					// returns or throws. This keeps repeated calls on one thread from filling the
					// JNI local-reference table.
					JNIEnv.DeleteLocalRef (native_signerIdentifier);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='disableAnnotationEditing' and count(parameter)=0]"
			[Register ("disableAnnotationEditing", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DisableAnnotationEditing ()
			{
				// No-argument setters pass null for the argument block. enableAnnotationEditing
				// and disableAnnotationEditing are separate Java methods rather than one boolean
				// setter, so each needs its own exact __id.
				const string __id = "disableAnnotationEditing.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='disableAnnotationRotation' and count(parameter)=0]"
			[Register ("disableAnnotationRotation", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DisableAnnotationRotation ()
			{
				// Counterpart of EnableAnnotationRotation; calling both on one builder sends both
				// calls to Java in the order made, and the Java builder decides which setting
				// stands.
				const string __id = "disableAnnotationRotation.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='disableAutoSelectNextFormElement' and count(parameter)=0]"
			[Register ("disableAutoSelectNextFormElement", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DisableAutoSelectNextFormElement ()
			{
				// Turns off the same Java setting that EnableAutoSelectNextFormElement turns on;
				// the two differ only in the method name inside __id.
				const string __id = "disableAutoSelectNextFormElement.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='disableCopyPaste' and count(parameter)=0]"
			[Register ("disableCopyPaste", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DisableCopyPaste ()
			{
				// Signature ()L...Builder; with no parameters; it changes only the copy-paste
				// switch and leaves the EnumSet given to SetEnabledCopyPasteFeatures untouched on
				// the managed side.
				const string __id = "disableCopyPaste.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='disableFormEditing' and count(parameter)=0]"
			[Register ("disableFormEditing", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder DisableFormEditing ()
			{
				// Turns off form editing through its own Java method; the value can be read back
				// from the built configuration through IsFormEditingEnabled.
				const string __id = "disableFormEditing.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='editableAnnotationTypes' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.evvira.annotations.AnnotationType&gt;']]"
			[Register ("editableAnnotationTypes", "(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EditableAnnotationTypes (IList<AnnotationType> editableAnnotationTypes)
			{
				// JavaList<AnnotationType>.ToLocalJniHandle turns the managed list into a local
				// reference to a Java list before the call, so Java receives a java.util.List as
				// the signature (Ljava/util/List;) requires.
				const string __id = "editableAnnotationTypes.(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				// This handle is a fresh local reference owned by this method, unlike the borrowed
				// handles used for single wrapper arguments, so the finally block must delete it.
				IntPtr native_editableAnnotationTypes = JavaList<AnnotationType>.ToLocalJniHandle (editableAnnotationTypes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_editableAnnotationTypes);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only this method's local reference is dropped here; a reference the Java
					// builder may keep to the list is separate and not affected.
					JNIEnv.DeleteLocalRef (native_editableAnnotationTypes);
					// KeepAlive follows the delete so the managed list and its element wrappers
					// stay reachable for the whole call, including the time Java spends reading
					// the list.
					global::System.GC.KeepAlive (editableAnnotationTypes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableAnnotationEditing' and count(parameter)=0]"
			[Register ("enableAnnotationEditing", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableAnnotationEditing ()
			{
				// Enables annotation editing through its own no-argument Java method; it is the
				// opposite call to DisableAnnotationEditing.
				const string __id = "enableAnnotationEditing.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableAnnotationRotation' and count(parameter)=0]"
			[Register ("enableAnnotationRotation", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableAnnotationRotation ()
			{
				// No-argument opposite of DisableAnnotationRotation; the setting can be read back
				// later through IsAnnotationRotationEnabled.
				const string __id = "enableAnnotationRotation.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableAutoSelectNextFormElement' and count(parameter)=0]"
			[Register ("enableAutoSelectNextFormElement", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableAutoSelectNextFormElement ()
			{
				// Opposite of DisableAutoSelectNextFormElement; read back later through
				// IsAutoSelectNextFormElementEnabled.
				const string __id = "enableAutoSelectNextFormElement.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableCopyPaste' and count(parameter)=0]"
			[Register ("enableCopyPaste", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableCopyPaste ()
			{
				// Opposite of DisableCopyPaste; only the copy-paste switch changes, while the
				// feature set is set separately through SetEnabledCopyPasteFeatures.
				const string __id = "enableCopyPaste.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableFormEditing' and count(parameter)=0]"
			[Register ("enableFormEditing", "()Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableFormEditing ()
			{
				// Opposite of DisableFormEditing; as with the other no-argument setters, the
				// argument block is null.
				const string __id = "enableFormEditing.()Lcom/evvira/configuration/PdfConfiguration$Builder;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enableMagnifier' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("enableMagnifier", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnableMagnifier (bool enabled)
			{
				// Unlike the enable/disable pairs above, the magnifier takes a boolean, so one
				// method covers both states.
				const string __id = "enableMagnifier.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The chained builder result is wrapped exactly as in the other setters; the
				// setting is later read back through IsMagnifierEnabled.
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='enabledAnnotationTools' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.evvira.ui.special_mode.controller.AnnotationTool&gt;']]"
			[Register ("enabledAnnotationTools", "(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder EnabledAnnotationTools (IList<AnnotationTool> enabledAnnotationTools)
			{
				// The list of AnnotationTool values is converted to a Java list local reference
				// before the call and released in the finally block after it.
				const string __id = "enabledAnnotationTools.(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				IntPtr native_enabledAnnotationTools = JavaList<AnnotationTool>.ToLocalJniHandle (enabledAnnotationTools);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_enabledAnnotationTools);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes only the temporary local reference; KeepAlive on the next line then
					// keeps the managed list from being collected before the call has fully
					// finished.
					JNIEnv.DeleteLocalRef (native_enabledAnnotationTools);
					global::System.GC.KeepAlive (enabledAnnotationTools);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='excludedAnnotationTypes' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.evvira.annotations.AnnotationType&gt;']]"
			[Register ("excludedAnnotationTypes", "(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ExcludedAnnotationTypes (IList<AnnotationType> excludedAnnotationTypes)
			{
				// Converted like the editable-types list. The getter for this setting is
				// registered with a java.util.ArrayList return type, whereas this setter takes a
				// plain java.util.List.
				const string __id = "excludedAnnotationTypes.(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				IntPtr native_excludedAnnotationTypes = JavaList<AnnotationType>.ToLocalJniHandle (excludedAnnotationTypes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_excludedAnnotationTypes);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The local list reference is released whether the Java call returned normally
					// or threw.
					JNIEnv.DeleteLocalRef (native_excludedAnnotationTypes);
					global::System.GC.KeepAlive (excludedAnnotationTypes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='firstPageAlwaysSingle' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("firstPageAlwaysSingle", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder FirstPageAlwaysSingle (bool firstPageAlwaysSingle)
			{
				// A plain boolean with signature (Z); its value comes back later through
				// IsFirstPageAlwaysSingle.
				const string __id = "firstPageAlwaysSingle.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (firstPageAlwaysSingle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='fitMode' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.page.PageFitMode']]"
			[Register ("fitMode", "(Lcom/evvira/configuration/page/PageFitMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder FitMode (global::EvviRa.Configuration.Page.PageFitMode mode)
			{
				// PageFitMode is passed as an object reference, as the
				// (Lcom/evvira/configuration/page/PageFitMode;) signature requires; with mode
				// null, the Java method receives null.
				const string __id = "fitMode.(Lcom/evvira/configuration/page/PageFitMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the mode wrapper alive until the call returns, because its handle was
					// borrowed and not duplicated.
					global::System.GC.KeepAlive (mode);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='invertColors' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("invertColors", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder InvertColors (bool invertColors)
			{
				// Boolean flag; the built configuration reports it through IsInvertColors.
				const string __id = "invertColors.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (invertColors);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='layoutMode' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.page.PageLayoutMode']]"
			[Register ("layoutMode", "(Lcom/evvira/configuration/page/PageLayoutMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder LayoutMode (global::EvviRa.Configuration.Page.PageLayoutMode mode)
			{
				// Same object-argument pattern as FitMode, for the PageLayoutMode class.
				const string __id = "layoutMode.(Lcom/evvira/configuration/page/PageLayoutMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (mode);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='loadingProgressDrawable' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[Register ("loadingProgressDrawable", "(Ljava/lang/Integer;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder LoadingProgressDrawable (global::Java.Lang.Integer? loadingProgressDrawable)
			{
				// The parameter is a boxed java.lang.Integer rather than an int, so "no value" can
				// be expressed: null goes over as a Java null, and a wrapped 5 goes over as that
				// Integer object's handle.
				const string __id = "loadingProgressDrawable.(Ljava/lang/Integer;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passing the handle of an existing Java Integer means no boxing happens at
					// this point; the caller has to have created the Java.Lang.Integer already.
					__args [0] = new JniArgumentValue ((loadingProgressDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) loadingProgressDrawable).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (loadingProgressDrawable);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='maxZoomScale' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("maxZoomScale", "(F)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder MaxZoomScale (float scale)
			{
				// (F) is a 32-bit float; a value such as 2.5f reaches Java unchanged, and nothing
				// here checks it against StartZoomScale or any other range.
				const string __id = "maxZoomScale.(F)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scale);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='memoryCacheSize' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("memoryCacheSize", "(I)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder MemoryCacheSize (int memoryCacheSize)
			{
				// The int goes across as given; a negative or zero size is not rejected on the
				// managed side.
				const string __id = "memoryCacheSize.(I)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (memoryCacheSize);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='pagePadding' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("pagePadding", "(I)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder PagePadding (int pagePaddingDp)
			{
				// The padding integer is forwarded without conversion, so no unit conversion
				// happens in this method.
				const string __id = "pagePadding.(I)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (pagePaddingDp);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='playingMultipleMediaInstancesEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("playingMultipleMediaInstancesEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder PlayingMultipleMediaInstancesEnabled (bool playingMultipleMediaInstancesEnabled)
			{
				// Boolean flag read back through IsPlayingMultipleMediaInstancesEnabled.
				const string __id = "playingMultipleMediaInstancesEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (playingMultipleMediaInstancesEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='redoEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("redoEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder RedoEnabled (bool redoEnabled)
			{
				// Boolean flag; its getter counterpart on the configuration is IsRedoEnabled.
				const string __id = "redoEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (redoEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='restoreLastViewedPage' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("restoreLastViewedPage", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder RestoreLastViewedPage (bool restoreLastViewedPage)
			{
				// The Java setter is named restoreLastViewedPage, while the configuration's getter
				// is IsLastViewedPageRestorationEnabled; the two names need not match.
				const string __id = "restoreLastViewedPage.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (restoreLastViewedPage);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='scrollDirection' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.page.PageScrollDirection']]"
			[Register ("scrollDirection", "(Lcom/evvira/configuration/page/PageScrollDirection;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ScrollDirection (global::EvviRa.Configuration.Page.PageScrollDirection orientation)
			{
				// The managed parameter is called orientation but carries a PageScrollDirection;
				// only the type in the signature matters to JNI.
				const string __id = "scrollDirection.(Lcom/evvira/configuration/page/PageScrollDirection;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((orientation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) orientation).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The direction wrapper is kept alive until after the call for the same
					// borrowed-handle reason as in the other object setters.
					global::System.GC.KeepAlive (orientation);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='scrollMode' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.page.PageScrollMode']]"
			[Register ("scrollMode", "(Lcom/evvira/configuration/page/PageScrollMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ScrollMode (global::EvviRa.Configuration.Page.PageScrollMode mode)
			{
				// PageScrollMode object passed by handle; null becomes a Java null.
				const string __id = "scrollMode.(Lcom/evvira/configuration/page/PageScrollMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (mode);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='scrollOnEdgeTapEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("scrollOnEdgeTapEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ScrollOnEdgeTapEnabled (bool enabled)
			{
				// Switch for edge-tap scrolling; the margin and the animation are set by separate
				// calls, ScrollOnEdgeTapMargin and AnimateScrollOnEdgeTaps.
				const string __id = "scrollOnEdgeTapEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='scrollOnEdgeTapMargin' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("scrollOnEdgeTapMargin", "(I)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ScrollOnEdgeTapMargin (int marginDp)
			{
				// The margin integer is passed through unchanged; the configuration later reports
				// it through the ScrollOnEdgeTapMargin method.
				const string __id = "scrollOnEdgeTapMargin.(I)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (marginDp);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='scrollbarsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("scrollbarsEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ScrollbarsEnabled (bool scrollbarsEnabled)
			{
				// Boolean flag; read back through IsScrollbarsEnabled.
				const string __id = "scrollbarsEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollbarsEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setAnnotationInspectorEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAnnotationInspectorEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetAnnotationInspectorEnabled (bool isEnabled)
			{
				// This Java method keeps its set prefix, unlike most setters here, and __id must
				// use that exact Java spelling or the lookup fails.
				const string __id = "setAnnotationInspectorEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setEnableNoteAnnotationNoZoomHandling' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setEnableNoteAnnotationNoZoomHandling", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetEnableNoteAnnotationNoZoomHandling (bool noZoomHandlingEnabled)
			{
				// Another set-prefixed Java setter; the getter side is
				// IsNoteAnnotationNoZoomHandlingEnabled.
				const string __id = "setEnableNoteAnnotationNoZoomHandling.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (noZoomHandlingEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setEnabledCopyPasteFeatures' and count(parameter)=1 and parameter[1][@type='java.util.EnumSet']]"
			[Register ("setEnabledCopyPasteFeatures", "(Ljava/util/EnumSet;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetEnabledCopyPasteFeatures (global::Java.Util.EnumSet enabledFeatures)
			{
				// The EnumSet is raw on the managed side, so nothing here checks which enum values
				// it holds before its handle is sent.
				const string __id = "setEnabledCopyPasteFeatures.(Ljava/util/EnumSet;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null set becomes a Java null reference; an empty EnumSet is a different,
					// non-null argument.
					__args [0] = new JniArgumentValue ((enabledFeatures == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enabledFeatures).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (enabledFeatures);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setEnabledShareFeatures' and count(parameter)=1 and parameter[1][@type='java.util.EnumSet']]"
			[Register ("setEnabledShareFeatures", "(Ljava/util/EnumSet;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetEnabledShareFeatures (global::Java.Util.EnumSet enabledShareFeatures)
			{
				// Same raw EnumSet pattern as the copy-paste features, for the share features.
				const string __id = "setEnabledShareFeatures.(Ljava/util/EnumSet;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((enabledShareFeatures == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enabledShareFeatures).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the set wrapper reachable while Java reads the borrowed handle.
					global::System.GC.KeepAlive (enabledShareFeatures);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setFixedLowResRenderPixelCount' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[Register ("setFixedLowResRenderPixelCount", "(Ljava/lang/Integer;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetFixedLowResRenderPixelCount (global::Java.Lang.Integer? fixedLowResRenderPixelCount)
			{
				// Nullable boxed Integer, as with the loading drawable: null sends Java null, and
				// any other value must already be a Java.Lang.Integer.
				const string __id = "setFixedLowResRenderPixelCount.(Ljava/lang/Integer;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((fixedLowResRenderPixelCount == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fixedLowResRenderPixelCount).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (fixedLowResRenderPixelCount);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setJavaScriptEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setJavaScriptEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetJavaScriptEnabled (bool isEnabled)
			{
				// Boolean flag; the configuration reports it through IsJavaScriptEnabled.
				const string __id = "setJavaScriptEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setMinimumAnnotationSize' and count(parameter)=2 and parameter[1][@type='java.lang.Class&lt;? extends com.evvira.annotations.Annotation&gt;'] and parameter[2][@type='com.evvira.utils.Size']]"
			[Register ("setMinimumAnnotationSize", "(Ljava/lang/Class;Lcom/evvira/utils/Size;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetMinimumAnnotationSize (global::Java.Lang.Class annotationType, global::EvviRa.Utils.Size size)
			{
				// Two parameters need a two-slot block. Slot 0 holds the annotation Class and slot
				// 1 the Size, in the order of the JNI signature; swapping them would send each
				// object where the other type is expected.
				const string __id = "setMinimumAnnotationSize.(Ljava/lang/Class;Lcom/evvira/utils/Size;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null annotationType becomes a Java null in slot 0 independently of slot 1,
					// so either argument may reach Java as null.
					__args [0] = new JniArgumentValue ((annotationType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) annotationType).Handle);
					__args [1] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Both wrappers are kept alive until after the call, because each slot borrows
					// its wrapper's handle.
					global::System.GC.KeepAlive (annotationType);
					global::System.GC.KeepAlive (size);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setMultithreadedRenderingEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setMultithreadedRenderingEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetMultithreadedRenderingEnabled (bool isMultithreadedRenderingEnabled)
			{
				// Boolean flag; read back through IsMultithreadedRenderingEnabled.
				const string __id = "setMultithreadedRenderingEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isMultithreadedRenderingEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setResizeGuideLineIntervals' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Float&gt;']]"
			[Register ("setResizeGuideLineIntervals", "(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetResizeGuideLineIntervals (IList<global::Java.Lang.Float> intervals)
			{
				// The list holds boxed Java.Lang.Float objects rather than C# floats, so each
				// interval must already be a Java Float wrapper before it is converted to a Java
				// list.
				const string __id = "setResizeGuideLineIntervals.(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				IntPtr native_intervals = JavaList<global::Java.Lang.Float>.ToLocalJniHandle (intervals);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_intervals);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The temporary list reference is freed here; the configuration exposes the
					// intervals later through the GuideLineIntervals property.
					JNIEnv.DeleteLocalRef (native_intervals);
					global::System.GC.KeepAlive (intervals);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setResizeGuideSnapAllowance' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setResizeGuideSnapAllowance", "(F)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetResizeGuideSnapAllowance (float snapAllowance)
			{
				// Float passed unchanged under (F); read back through ResizeGuideSnapAllowance.
				const string __id = "setResizeGuideSnapAllowance.(F)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (snapAllowance);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setSelectedAnnotationResizeEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setSelectedAnnotationResizeEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetSelectedAnnotationResizeEnabled (bool enabled)
			{
				// Boolean flag, read back through the SelectedAnnotationResizeEnabled property.
				const string __id = "setSelectedAnnotationResizeEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setSelectedAnnotationResizeGuidesEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setSelectedAnnotationResizeGuidesEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetSelectedAnnotationResizeGuidesEnabled (bool enabled)
			{
				// Boolean flag, read back through SelectedAnnotationResizeGuidesEnabled.
				const string __id = "setSelectedAnnotationResizeGuidesEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='setSignaturePickerOrientation' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.forms.SignaturePickerOrientation']]"
			[Register ("setSignaturePickerOrientation", "(Lcom/evvira/configuration/forms/SignaturePickerOrientation;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SetSignaturePickerOrientation (global::EvviRa.Configuration.Forms.SignaturePickerOrientation orientation)
			{
				// Passes the SignaturePickerOrientation handle; the managed parameter name
				// orientation matches the type here.
				const string __id = "setSignaturePickerOrientation.(Lcom/evvira/configuration/forms/SignaturePickerOrientation;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((orientation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) orientation).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the orientation wrapper alive for the duration of the call.
					global::System.GC.KeepAlive (orientation);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='showGapBetweenPages' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("showGapBetweenPages", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ShowGapBetweenPages (bool showGapBetweenPages)
			{
				// Boolean flag with the same name on the configuration, where ShowGapBetweenPages
				// is a method rather than a property.
				const string __id = "showGapBetweenPages.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showGapBetweenPages);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='showSignHereOverlay' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("showSignHereOverlay", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ShowSignHereOverlay (bool showOverlay)
			{
				// Boolean flag; the configuration reads it back through the ShowSignHereOverlay
				// method.
				const string __id = "showSignHereOverlay.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showOverlay);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='signatureAppearance' and count(parameter)=1 and parameter[1][@type='com.evvira.signatures.SignatureAppearance']]"
			[Register ("signatureAppearance", "(Lcom/evvira/signatures/SignatureAppearance;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SignatureAppearance (global::EvviRa.Signatures.SignatureAppearance signatureAppearance)
			{
				// SignatureAppearance object passed by handle; the configuration's getter for it
				// is nullable.
				const string __id = "signatureAppearance.(Lcom/evvira/signatures/SignatureAppearance;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((signatureAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) signatureAppearance).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (signatureAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='signatureCertificateSelectionMode' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.signatures.SignatureCertificateSelectionMode']]"
			[Register ("signatureCertificateSelectionMode", "(Lcom/evvira/configuration/signatures/SignatureCertificateSelectionMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SignatureCertificateSelectionMode (global::EvviRa.Configuration.Signatures.SignatureCertificateSelectionMode signatureCertificateSelectionMode)
			{
				// Object argument for the certificate selection mode; null becomes Java null.
				const string __id = "signatureCertificateSelectionMode.(Lcom/evvira/configuration/signatures/SignatureCertificateSelectionMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((signatureCertificateSelectionMode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) signatureCertificateSelectionMode).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (signatureCertificateSelectionMode);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='signatureColorOptions' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.signatures.SignatureColorOptions']]"
			[Register ("signatureColorOptions", "(Lcom/evvira/configuration/signatures/SignatureColorOptions;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SignatureColorOptions (global::EvviRa.Configuration.Signatures.ISignatureColorOptions signatureColorOptions)
			{
				// The parameter is typed as the ISignatureColorOptions interface but is cast to
				// Java.Lang.Object to reach its handle, so an implementation that does not derive
				// from Java.Lang.Object throws InvalidCastException here, before any JNI call.
				const string __id = "signatureColorOptions.(Lcom/evvira/configuration/signatures/SignatureColorOptions;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((signatureColorOptions == null) ? IntPtr.Zero : ((global::Java.Lang.Object) signatureColorOptions).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The interface reference is kept alive until the call returns, as with the
					// other object arguments.
					global::System.GC.KeepAlive (signatureColorOptions);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='signatureCreationModes' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.evvira.configuration.signatures.SignatureCreationMode&gt;']]"
			[Register ("signatureCreationModes", "(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SignatureCreationModes (IList<SignatureCreationMode> signatureCreationModes)
			{
				// The creation modes are converted to a Java list for the call; the order of the
				// managed list is the order the Java list receives.
				const string __id = "signatureCreationModes.(Ljava/util/List;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				IntPtr native_signatureCreationModes = JavaList<SignatureCreationMode>.ToLocalJniHandle (signatureCreationModes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_signatureCreationModes);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the temporary list reference on every exit path.
					JNIEnv.DeleteLocalRef (native_signatureCreationModes);
					global::System.GC.KeepAlive (signatureCreationModes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='signatureSavingStrategy' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.signatures.SignatureSavingStrategy']]"
			[Register ("signatureSavingStrategy", "(Lcom/evvira/configuration/signatures/SignatureSavingStrategy;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder SignatureSavingStrategy (global::EvviRa.Configuration.Signatures.SignatureSavingStrategy signatureSavingStrategy)
			{
				// The SignatureSavingStrategy is passed by handle; null goes over as Java null.
				const string __id = "signatureSavingStrategy.(Lcom/evvira/configuration/signatures/SignatureSavingStrategy;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((signatureSavingStrategy == null) ? IntPtr.Zero : ((global::Java.Lang.Object) signatureSavingStrategy).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (signatureSavingStrategy);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='startZoomScale' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("startZoomScale", "(F)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder StartZoomScale (float startZoomScale)
			{
				// Float under (F); nothing here compares it with the value given to MaxZoomScale.
				const string __id = "startZoomScale.(F)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (startZoomScale);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='textSelectionEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("textSelectionEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder TextSelectionEnabled (bool isTextSelectionEnabled)
			{
				// Boolean flag; read back through IsTextSelectionEnabled.
				const string __id = "textSelectionEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isTextSelectionEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='textSelectionPopupToolbarEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("textSelectionPopupToolbarEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder TextSelectionPopupToolbarEnabled (bool enabled)
			{
				// Boolean flag; read back through IsTextSelectionPopupToolbarEnabled.
				const string __id = "textSelectionPopupToolbarEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='themeMode' and count(parameter)=1 and parameter[1][@type='com.evvira.configuration.theming.ThemeMode']]"
			[Register ("themeMode", "(Lcom/evvira/configuration/theming/ThemeMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ThemeMode (global::EvviRa.Configuration.Theming.ThemeMode mode)
			{
				// ThemeMode object passed by handle; null is sent as Java null.
				const string __id = "themeMode.(Lcom/evvira/configuration/theming/ThemeMode;)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (mode);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='toGrayscale' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("toGrayscale", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ToGrayscale (bool toGrayscale)
			{
				// Boolean flag; read back through IsToGrayscale.
				const string __id = "toGrayscale.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (toGrayscale);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='undoEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("undoEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder UndoEnabled (bool undoEnabled)
			{
				// Boolean flag; read back through IsUndoEnabled.
				const string __id = "undoEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (undoEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='videoPlaybackEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("videoPlaybackEnabled", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder VideoPlaybackEnabled (bool videoPlaybackEnabled)
			{
				// Boolean flag; read back through IsVideoPlaybackEnabled.
				const string __id = "videoPlaybackEnabled.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (videoPlaybackEnabled);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration.Builder']/method[@name='zoomOutBounce' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("zoomOutBounce", "(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;", "")]
			public unsafe global::EvviRa.Configuration.PdfConfiguration.Builder ZoomOutBounce (bool zoomOutBounce)
			{
				// The Java setter is zoomOutBounce, while the configuration reads the value
				// through ShouldZoomOutBounce.
				const string __id = "zoomOutBounce.(Z)Lcom/evvira/configuration/PdfConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (zoomOutBounce);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/field[@name='DEFAULT_LOADING_PROGRESS_DRAWABLE']"
		[Register ("DEFAULT_LOADING_PROGRESS_DRAWABLE")]
		public static global::Java.Lang.Integer DefaultLoadingProgressDrawable {
			// Each read fetches the Java static field again through JNI, using its name and type
			// signature; nothing is cached on the managed side.
			get {
				// The field value is a local reference handed to the wrapper lookup with
				// TransferLocalRef, so repeated reads do not build up local references.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.StaticFields.GetObjectValue ("DEFAULT_LOADING_PROGRESS_DRAWABLE.Ljava/lang/Integer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists, for instance one handed to managed code by JNI;
		/// it records the handle and its ownership and runs no Java constructor.
		/// </summary>
		protected PdfConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/constructor[@name='PdfConfiguration' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
		        Justification = "No interface methods are called.")]
		public unsafe PdfConfiguration () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a handle is already present, which is the case when the
			// runtime activates a managed subclass for a Java-created object.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, GetType() is the subclass, so the start step works with the
			// Java type registered for that subclass rather than the base configuration class.
			global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The wrapper takes over the local reference so this managed object and its Java peer
			// are linked before the constructor finishes.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor; callbacks into abstract members during
			// construction can already find this instance through its handle.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the delegate for the annotation reply features callback once
		/// GetGetAnnotationReplyFeaturesHandler has made it; the static field keeps the delegate
		/// alive while native code holds a pointer to it.
		/// </summary>
		static Delegate cb_getAnnotationReplyFeatures;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getAnnotationReplyFeatures' and count(parameter)=0]"
		[Register ("getAnnotationReplyFeatures", "()Lcom/evvira/configuration/annotations/AnnotationReplyFeatures;", "GetGetAnnotationReplyFeaturesHandler")]
		public abstract global::EvviRa.Configuration.Annotations.AnnotationReplyFeatures? AnnotationReplyFeatures { get; }

		/// <summary>
		/// Cached callback for the background color; the handler returns the int property directly,
		/// with no conversion.
		/// </summary>
		static Delegate cb_getBackgroundColor;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getBackgroundColor' and count(parameter)=0]"
		[Register ("getBackgroundColor", "()I", "GetGetBackgroundColorHandler")]
		public abstract int BackgroundColor { get; }

		/// <summary>
		/// Cached callback for the default signer; its handler turns the managed string into a new
		/// Java string for each call.
		/// </summary>
		static Delegate cb_getDefaultSigner;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getDefaultSigner' and count(parameter)=0]"
		[Register ("getDefaultSigner", "()Ljava/lang/String;", "GetGetDefaultSignerHandler")]
		public abstract string? DefaultSigner { get; }

		/// <summary>
		/// Cached callback for the editable annotation types; its handler converts the managed list
		/// into a Java list each time Java asks.
		/// </summary>
		static Delegate cb_getEditableAnnotationTypes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getEditableAnnotationTypes' and count(parameter)=0]"
		[Register ("getEditableAnnotationTypes", "()Ljava/util/List;", "GetGetEditableAnnotationTypesHandler")]
		public abstract global::System.Collections.Generic.IList<EvviRa.Annotations.AnnotationType> EditableAnnotationTypes { get; }

		/// <summary>
		/// Cached callback for the enabled annotation tools, converted to a Java list on each call.
		/// </summary>
		static Delegate cb_getEnabledAnnotationTools;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getEnabledAnnotationTools' and count(parameter)=0]"
		[Register ("getEnabledAnnotationTools", "()Ljava/util/List;", "GetGetEnabledAnnotationToolsHandler")]
		public abstract global::System.Collections.Generic.IList<EvviRa.UI.SpecialMode.Controller.AnnotationTool> EnabledAnnotationTools { get; }

		/// <summary>
		/// Cached callback for the copy-paste feature set; the EnumSet is already a Java wrapper,
		/// so only a local reference to it is returned.
		/// </summary>
		static Delegate cb_getEnabledCopyPasteFeatures;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getEnabledCopyPasteFeatures' and count(parameter)=0]"
		[Register ("getEnabledCopyPasteFeatures", "()Ljava/util/EnumSet;", "GetGetEnabledCopyPasteFeaturesHandler")]
		public abstract global::Java.Util.EnumSet EnabledCopyPasteFeatures { get; }

		/// <summary>
		/// Cached callback for the share feature set, marshalled like the copy-paste set.
		/// </summary>
		static Delegate cb_getEnabledShareFeatures;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getEnabledShareFeatures' and count(parameter)=0]"
		[Register ("getEnabledShareFeatures", "()Ljava/util/EnumSet;", "GetGetEnabledShareFeaturesHandler")]
		public abstract global::Java.Util.EnumSet EnabledShareFeatures { get; }

		/// <summary>
		/// Cached callback for the excluded annotation types. The Register signature declares a
		/// java.util.ArrayList return, while the handler produces the list through JavaList's
		/// conversion.
		/// </summary>
		static Delegate cb_getExcludedAnnotationTypes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getExcludedAnnotationTypes' and count(parameter)=0]"
		[Register ("getExcludedAnnotationTypes", "()Ljava/util/ArrayList;", "GetGetExcludedAnnotationTypesHandler")]
		public abstract global::System.Collections.Generic.IList<EvviRa.Annotations.AnnotationType> ExcludedAnnotationTypes { get; }

		/// <summary>
		/// Cached callback for the fit mode, returned to Java as an object handle.
		/// </summary>
		static Delegate cb_getFitMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getFitMode' and count(parameter)=0]"
		[Register ("getFitMode", "()Lcom/evvira/configuration/page/PageFitMode;", "GetGetFitModeHandler")]
		public abstract global::EvviRa.Configuration.Page.PageFitMode FitMode { get; }

		/// <summary>
		/// Cached callback for the nullable low-resolution pixel count, a boxed Integer returned as
		/// a handle.
		/// </summary>
		static Delegate cb_getFixedLowResRenderPixelCount;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getFixedLowResRenderPixelCount' and count(parameter)=0]"
		[Register ("getFixedLowResRenderPixelCount", "()Ljava/lang/Integer;", "GetGetFixedLowResRenderPixelCountHandler")]
		public abstract global::Java.Lang.Integer? FixedLowResRenderPixelCount { get; }

		/// <summary>
		/// Cached callback for the guide line intervals. The Java getter is getGuideLineIntervals,
		/// while the builder setter is setResizeGuideLineIntervals.
		/// </summary>
		static Delegate cb_getGuideLineIntervals;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getGuideLineIntervals' and count(parameter)=0]"
		[Register ("getGuideLineIntervals", "()Ljava/util/List;", "GetGetGuideLineIntervalsHandler")]
		public abstract global::System.Collections.Generic.IList<global::Java.Lang.Float> GuideLineIntervals { get; }

		/// <summary>
		/// Cached callback for the annotation editing flag; boolean properties like this one need
		/// no conversion in their handlers.
		/// </summary>
		static Delegate cb_isAnnotationEditingEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAnnotationEditingEnabled' and count(parameter)=0]"
		[Register ("isAnnotationEditingEnabled", "()Z", "GetIsAnnotationEditingEnabledHandler")]
		public abstract bool IsAnnotationEditingEnabled { get; }

		/// <summary>
		/// Cached callback for the annotation inspector flag.
		/// </summary>
		static Delegate cb_isAnnotationInspectorEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAnnotationInspectorEnabled' and count(parameter)=0]"
		[Register ("isAnnotationInspectorEnabled", "()Z", "GetIsAnnotationInspectorEnabledHandler")]
		public abstract bool IsAnnotationInspectorEnabled { get; }

		/// <summary>
		/// Cached callback for the annotation rotation flag.
		/// </summary>
		static Delegate cb_isAnnotationRotationEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAnnotationRotationEnabled' and count(parameter)=0]"
		[Register ("isAnnotationRotationEnabled", "()Z", "GetIsAnnotationRotationEnabledHandler")]
		public abstract bool IsAnnotationRotationEnabled { get; }

		/// <summary>
		/// Cached callback for the automatic next-form-element selection flag.
		/// </summary>
		static Delegate cb_isAutoSelectNextFormElementEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAutoSelectNextFormElementEnabled' and count(parameter)=0]"
		[Register ("isAutoSelectNextFormElementEnabled", "()Z", "GetIsAutoSelectNextFormElementEnabledHandler")]
		public abstract bool IsAutoSelectNextFormElementEnabled { get; }

		/// <summary>
		/// Cached callback for automatic link generation; the builder sets it through
		/// AutomaticallyGenerateLinks.
		/// </summary>
		static Delegate cb_isAutomaticLinkGenerationEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAutomaticLinkGenerationEnabled' and count(parameter)=0]"
		[Register ("isAutomaticLinkGenerationEnabled", "()Z", "GetIsAutomaticLinkGenerationEnabledHandler")]
		public abstract bool IsAutomaticLinkGenerationEnabled { get; }

		/// <summary>
		/// Cached callback for the autosave flag.
		/// </summary>
		static Delegate cb_isAutosaveEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isAutosaveEnabled' and count(parameter)=0]"
		[Register ("isAutosaveEnabled", "()Z", "GetIsAutosaveEnabledHandler")]
		public abstract bool IsAutosaveEnabled { get; }

		/// <summary>
		/// Cached callback for the copy-paste switch, kept separately from the copy-paste feature
		/// set.
		/// </summary>
		static Delegate cb_isCopyPasteEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isCopyPasteEnabled' and count(parameter)=0]"
		[Register ("isCopyPasteEnabled", "()Z", "GetIsCopyPasteEnabledHandler")]
		public abstract bool IsCopyPasteEnabled { get; }

		/// <summary>
		/// Cached callback for the first-page-single flag.
		/// </summary>
		static Delegate cb_isFirstPageAlwaysSingle;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isFirstPageAlwaysSingle' and count(parameter)=0]"
		[Register ("isFirstPageAlwaysSingle", "()Z", "GetIsFirstPageAlwaysSingleHandler")]
		public abstract bool IsFirstPageAlwaysSingle { get; }

		/// <summary>
		/// Cached callback for the form editing flag.
		/// </summary>
		static Delegate cb_isFormEditingEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isFormEditingEnabled' and count(parameter)=0]"
		[Register ("isFormEditingEnabled", "()Z", "GetIsFormEditingEnabledHandler")]
		public abstract bool IsFormEditingEnabled { get; }

		/// <summary>
		/// Cached callback for the color inversion flag; the Java getter is isInvertColors.
		/// </summary>
		static Delegate cb_isInvertColors;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isInvertColors' and count(parameter)=0]"
		[Register ("isInvertColors", "()Z", "GetIsInvertColorsHandler")]
		public abstract bool IsInvertColors { get; }

		/// <summary>
		/// Cached callback for the JavaScript flag.
		/// </summary>
		static Delegate cb_isJavaScriptEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isJavaScriptEnabled' and count(parameter)=0]"
		[Register ("isJavaScriptEnabled", "()Z", "GetIsJavaScriptEnabledHandler")]
		public abstract bool IsJavaScriptEnabled { get; }

		/// <summary>
		/// Cached callback for restoring the last viewed page; the builder sets this through
		/// RestoreLastViewedPage.
		/// </summary>
		static Delegate cb_isLastViewedPageRestorationEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isLastViewedPageRestorationEnabled' and count(parameter)=0]"
		[Register ("isLastViewedPageRestorationEnabled", "()Z", "GetIsLastViewedPageRestorationEnabledHandler")]
		public abstract bool IsLastViewedPageRestorationEnabled { get; }

		/// <summary>
		/// Cached callback for the magnifier flag.
		/// </summary>
		static Delegate cb_isMagnifierEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isMagnifierEnabled' and count(parameter)=0]"
		[Register ("isMagnifierEnabled", "()Z", "GetIsMagnifierEnabledHandler")]
		public abstract bool IsMagnifierEnabled { get; }

		/// <summary>
		/// Cached callback for the multithreaded rendering flag.
		/// </summary>
		static Delegate cb_isMultithreadedRenderingEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isMultithreadedRenderingEnabled' and count(parameter)=0]"
		[Register ("isMultithreadedRenderingEnabled", "()Z", "GetIsMultithreadedRenderingEnabledHandler")]
		public abstract bool IsMultithreadedRenderingEnabled { get; }

		/// <summary>
		/// Cached callback for the note annotation no-zoom handling flag.
		/// </summary>
		static Delegate cb_isNoteAnnotationNoZoomHandlingEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isNoteAnnotationNoZoomHandlingEnabled' and count(parameter)=0]"
		[Register ("isNoteAnnotationNoZoomHandlingEnabled", "()Z", "GetIsNoteAnnotationNoZoomHandlingEnabledHandler")]
		public abstract bool IsNoteAnnotationNoZoomHandlingEnabled { get; }

		/// <summary>
		/// Cached callback for the multiple-media-instances flag.
		/// </summary>
		static Delegate cb_isPlayingMultipleMediaInstancesEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isPlayingMultipleMediaInstancesEnabled' and count(parameter)=0]"
		[Register ("isPlayingMultipleMediaInstancesEnabled", "()Z", "GetIsPlayingMultipleMediaInstancesEnabledHandler")]
		public abstract bool IsPlayingMultipleMediaInstancesEnabled { get; }

		/// <summary>
		/// Cached callback for the redo flag.
		/// </summary>
		static Delegate cb_isRedoEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isRedoEnabled' and count(parameter)=0]"
		[Register ("isRedoEnabled", "()Z", "GetIsRedoEnabledHandler")]
		public abstract bool IsRedoEnabled { get; }

		/// <summary>
		/// Cached callback for the scrollbars flag.
		/// </summary>
		static Delegate cb_isScrollbarsEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isScrollbarsEnabled' and count(parameter)=0]"
		[Register ("isScrollbarsEnabled", "()Z", "GetIsScrollbarsEnabledHandler")]
		public abstract bool IsScrollbarsEnabled { get; }

		/// <summary>
		/// Cached callback for the text selection flag.
		/// </summary>
		static Delegate cb_isTextSelectionEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isTextSelectionEnabled' and count(parameter)=0]"
		[Register ("isTextSelectionEnabled", "()Z", "GetIsTextSelectionEnabledHandler")]
		public abstract bool IsTextSelectionEnabled { get; }

		/// <summary>
		/// Cached callback for the text selection popup toolbar flag.
		/// </summary>
		static Delegate cb_isTextSelectionPopupToolbarEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isTextSelectionPopupToolbarEnabled' and count(parameter)=0]"
		[Register ("isTextSelectionPopupToolbarEnabled", "()Z", "GetIsTextSelectionPopupToolbarEnabledHandler")]
		public abstract bool IsTextSelectionPopupToolbarEnabled { get; }

		/// <summary>
		/// Cached callback for the grayscale flag.
		/// </summary>
		static Delegate cb_isToGrayscale;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isToGrayscale' and count(parameter)=0]"
		[Register ("isToGrayscale", "()Z", "GetIsToGrayscaleHandler")]
		public abstract bool IsToGrayscale { get; }

		/// <summary>
		/// Cached callback for the undo flag.
		/// </summary>
		static Delegate cb_isUndoEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isUndoEnabled' and count(parameter)=0]"
		[Register ("isUndoEnabled", "()Z", "GetIsUndoEnabledHandler")]
		public abstract bool IsUndoEnabled { get; }

		/// <summary>
		/// Cached callback for the video playback flag.
		/// </summary>
		static Delegate cb_isVideoPlaybackEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='isVideoPlaybackEnabled' and count(parameter)=0]"
		[Register ("isVideoPlaybackEnabled", "()Z", "GetIsVideoPlaybackEnabledHandler")]
		public abstract bool IsVideoPlaybackEnabled { get; }

		/// <summary>
		/// Cached callback for the page layout mode, returned as an object handle.
		/// </summary>
		static Delegate cb_getLayoutMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getLayoutMode' and count(parameter)=0]"
		[Register ("getLayoutMode", "()Lcom/evvira/configuration/page/PageLayoutMode;", "GetGetLayoutModeHandler")]
		public abstract global::EvviRa.Configuration.Page.PageLayoutMode LayoutMode { get; }

		/// <summary>
		/// Cached callback for the nullable loading progress drawable; compare the static
		/// DefaultLoadingProgressDrawable field above.
		/// </summary>
		static Delegate cb_getLoadingProgressDrawable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getLoadingProgressDrawable' and count(parameter)=0]"
		[Register ("getLoadingProgressDrawable", "()Ljava/lang/Integer;", "GetGetLoadingProgressDrawableHandler")]
		public abstract global::Java.Lang.Integer? LoadingProgressDrawable { get; }

		/// <summary>
		/// Cached callback for the maximum zoom scale; float properties are returned unconverted,
		/// under signature ()F.
		/// </summary>
		static Delegate cb_getMaxZoomScale;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getMaxZoomScale' and count(parameter)=0]"
		[Register ("getMaxZoomScale", "()F", "GetGetMaxZoomScaleHandler")]
		public abstract float MaxZoomScale { get; }

		/// <summary>
		/// Cached callback for the memory cache size, returned as a Java int.
		/// </summary>
		static Delegate cb_getMemoryCacheSize;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getMemoryCacheSize' and count(parameter)=0]"
		[Register ("getMemoryCacheSize", "()I", "GetGetMemoryCacheSizeHandler")]
		public abstract int MemoryCacheSize { get; }

		/// <summary>
		/// Cached callback for the page padding integer.
		/// </summary>
		static Delegate cb_getPagePadding;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getPagePadding' and count(parameter)=0]"
		[Register ("getPagePadding", "()I", "GetGetPagePaddingHandler")]
		public abstract int PagePadding { get; }

		/// <summary>
		/// Cached callback for the resize guide snap allowance float.
		/// </summary>
		static Delegate cb_getResizeGuideSnapAllowance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getResizeGuideSnapAllowance' and count(parameter)=0]"
		[Register ("getResizeGuideSnapAllowance", "()F", "GetGetResizeGuideSnapAllowanceHandler")]
		public abstract float ResizeGuideSnapAllowance { get; }

		/// <summary>
		/// Cached callback for the scroll direction object.
		/// </summary>
		static Delegate cb_getScrollDirection;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getScrollDirection' and count(parameter)=0]"
		[Register ("getScrollDirection", "()Lcom/evvira/configuration/page/PageScrollDirection;", "GetGetScrollDirectionHandler")]
		public abstract global::EvviRa.Configuration.Page.PageScrollDirection ScrollDirection { get; }

		/// <summary>
		/// Cached callback for the scroll mode object.
		/// </summary>
		static Delegate cb_getScrollMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getScrollMode' and count(parameter)=0]"
		[Register ("getScrollMode", "()Lcom/evvira/configuration/page/PageScrollMode;", "GetGetScrollModeHandler")]
		public abstract global::EvviRa.Configuration.Page.PageScrollMode ScrollMode { get; }

		/// <summary>
		/// Cached callback for the selected-annotation resize flag; this Java getter uses a get
		/// prefix even though it returns a boolean.
		/// </summary>
		static Delegate cb_getSelectedAnnotationResizeEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSelectedAnnotationResizeEnabled' and count(parameter)=0]"
		[Register ("getSelectedAnnotationResizeEnabled", "()Z", "GetGetSelectedAnnotationResizeEnabledHandler")]
		public abstract bool SelectedAnnotationResizeEnabled { get; }

		/// <summary>
		/// Cached callback for the resize guides flag, which also has a get prefix on a boolean.
		/// </summary>
		static Delegate cb_getSelectedAnnotationResizeGuidesEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSelectedAnnotationResizeGuidesEnabled' and count(parameter)=0]"
		[Register ("getSelectedAnnotationResizeGuidesEnabled", "()Z", "GetGetSelectedAnnotationResizeGuidesEnabledHandler")]
		public abstract bool SelectedAnnotationResizeGuidesEnabled { get; }

		/// <summary>
		/// Cached callback for the nullable signature appearance.
		/// </summary>
		static Delegate cb_getSignatureAppearance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignatureAppearance' and count(parameter)=0]"
		[Register ("getSignatureAppearance", "()Lcom/evvira/signatures/SignatureAppearance;", "GetGetSignatureAppearanceHandler")]
		public abstract global::EvviRa.Signatures.SignatureAppearance? SignatureAppearance { get; }

		/// <summary>
		/// Cached callback for the certificate selection mode.
		/// </summary>
		static Delegate cb_getSignatureCertificateSelectionMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignatureCertificateSelectionMode' and count(parameter)=0]"
		[Register ("getSignatureCertificateSelectionMode", "()Lcom/evvira/configuration/signatures/SignatureCertificateSelectionMode;", "GetGetSignatureCertificateSelectionModeHandler")]
		public abstract global::EvviRa.Configuration.Signatures.SignatureCertificateSelectionMode SignatureCertificateSelectionMode { get; }

		/// <summary>
		/// Cached callback for the signature color options, exposed through the
		/// ISignatureColorOptions interface.
		/// </summary>
		static Delegate cb_getSignatureColorOptions;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignatureColorOptions' and count(parameter)=0]"
		[Register ("getSignatureColorOptions", "()Lcom/evvira/configuration/signatures/SignatureColorOptions;", "GetGetSignatureColorOptionsHandler")]
		public abstract global::EvviRa.Configuration.Signatures.ISignatureColorOptions? SignatureColorOptions { get; }

		/// <summary>
		/// Cached callback for the signature creation modes, converted to a Java list on each call.
		/// </summary>
		static Delegate cb_getSignatureCreationModes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignatureCreationModes' and count(parameter)=0]"
		[Register ("getSignatureCreationModes", "()Ljava/util/List;", "GetGetSignatureCreationModesHandler")]
		public abstract global::System.Collections.Generic.IList<EvviRa.Configuration.Signatures.SignatureCreationMode> SignatureCreationModes { get; }

		/// <summary>
		/// Cached callback for the signature picker orientation.
		/// </summary>
		static Delegate cb_getSignaturePickerOrientation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignaturePickerOrientation' and count(parameter)=0]"
		[Register ("getSignaturePickerOrientation", "()Lcom/evvira/configuration/forms/SignaturePickerOrientation;", "GetGetSignaturePickerOrientationHandler")]
		public abstract global::EvviRa.Configuration.Forms.SignaturePickerOrientation SignaturePickerOrientation { get; }

		/// <summary>
		/// Cached callback for the signature saving strategy.
		/// </summary>
		static Delegate cb_getSignatureSavingStrategy;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getSignatureSavingStrategy' and count(parameter)=0]"
		[Register ("getSignatureSavingStrategy", "()Lcom/evvira/configuration/signatures/SignatureSavingStrategy;", "GetGetSignatureSavingStrategyHandler")]
		public abstract global::EvviRa.Configuration.Signatures.SignatureSavingStrategy SignatureSavingStrategy { get; }

		/// <summary>
		/// Cached callback for the starting zoom scale float.
		/// </summary>
		static Delegate cb_getStartZoomScale;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getStartZoomScale' and count(parameter)=0]"
		[Register ("getStartZoomScale", "()F", "GetGetStartZoomScaleHandler")]
		public abstract float StartZoomScale { get; }

		/// <summary>
		/// Cached callback for the theme mode object.
		/// </summary>
		static Delegate cb_getThemeMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getThemeMode' and count(parameter)=0]"
		[Register ("getThemeMode", "()Lcom/evvira/configuration/theming/ThemeMode;", "GetGetThemeModeHandler")]
		public abstract global::EvviRa.Configuration.Theming.ThemeMode ThemeMode { get; }

		/// <summary>
		/// Cached delegate for the protected abstract A method; its handler passes the returned
		/// string-keyed dictionary of Size values to Java as a Java map.
		/// </summary>
		static Delegate cb_a;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Ljava/util/Map;", "GetAHandler")]
		protected abstract global::System.Collections.Generic.IDictionary<string, global::EvviRa.Utils.Size> A ();

		/// <summary>
		/// Cached callback for the bookmarks flag. From here on, the Java getters are exposed as
		/// methods rather than properties, so their handlers call them with parentheses.
		/// </summary>
		static Delegate cb_allowMultipleBookmarksPerPage;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='allowMultipleBookmarksPerPage' and count(parameter)=0]"
		[Register ("allowMultipleBookmarksPerPage", "()Z", "GetAllowMultipleBookmarksPerPageHandler")]
		public abstract bool AllowMultipleBookmarksPerPage ();

		/// <summary>
		/// Cached callback for edge-tap scroll animation.
		/// </summary>
		static Delegate cb_animateScrollOnEdgeTaps;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='animateScrollOnEdgeTaps' and count(parameter)=0]"
		[Register ("animateScrollOnEdgeTaps", "()Z", "GetAnimateScrollOnEdgeTapsHandler")]
		public abstract bool AnimateScrollOnEdgeTaps ();

		/// <summary>
		/// Cached callback for the one member here that takes an argument; its marshal delegate
		/// type carries the extra Class handle.
		/// </summary>
		static Delegate cb_getMinimumAnnotationSize_Ljava_lang_Class_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='getMinimumAnnotationSize' and count(parameter)=1 and parameter[1][@type='java.lang.Class&lt;? extends com.evvira.annotations.Annotation&gt;']]"
		[Register ("getMinimumAnnotationSize", "(Ljava/lang/Class;)Lcom/evvira/utils/Size;", "GetGetMinimumAnnotationSize_Ljava_lang_Class_Handler")]
		public virtual unsafe global::EvviRa.Utils.Size GetMinimumAnnotationSize (global::Java.Lang.Class annotationType)
		{
			// Unlike the abstract members, this one has a managed body that calls into Java, so a
			// subclass may override it or fall back to the Java implementation.
			const string __id = "getMinimumAnnotationSize.(Ljava/lang/Class;)Lcom/evvira/utils/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null annotationType is sent as a Java null; the Java method decides what size,
				// if any, that yields.
				__args [0] = new JniArgumentValue ((annotationType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) annotationType).Handle);
				// Virtual invocation calls the Java method directly when the instance is a plain
				// wrapper; for a managed subclass it calls the declaring Java class non-virtually,
				// so a base call from an override reaches the Java code instead of looping back
				// into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Size local reference is taken over by its wrapper; a null Java
				// result comes back as null.
				return global::Java.Lang.Object.GetObject<global::EvviRa.Utils.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Class wrapper alive until the call has returned, because its handle
				// was borrowed.
				global::System.GC.KeepAlive (annotationType);
			}
		}

		/// <summary>
		/// Cached callback for the edge-tap scrolling flag.
		/// </summary>
		static Delegate cb_scrollOnEdgeTapEnabled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='scrollOnEdgeTapEnabled' and count(parameter)=0]"
		[Register ("scrollOnEdgeTapEnabled", "()Z", "GetScrollOnEdgeTapEnabledHandler")]
		public abstract bool ScrollOnEdgeTapEnabled ();

		/// <summary>
		/// Cached callback for the edge-tap margin, returned as a Java int.
		/// </summary>
		static Delegate cb_scrollOnEdgeTapMargin;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='scrollOnEdgeTapMargin' and count(parameter)=0]"
		[Register ("scrollOnEdgeTapMargin", "()I", "GetScrollOnEdgeTapMarginHandler")]
		public abstract int ScrollOnEdgeTapMargin ();

		/// <summary>
		/// Cached callback for zoom-out bounce; the builder sets it through ZoomOutBounce.
		/// </summary>
		static Delegate cb_shouldZoomOutBounce;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='shouldZoomOutBounce' and count(parameter)=0]"
		[Register ("shouldZoomOutBounce", "()Z", "GetShouldZoomOutBounceHandler")]
		public abstract bool ShouldZoomOutBounce ();

		/// <summary>
		/// Cached callback for the page gap flag.
		/// </summary>
		static Delegate cb_showGapBetweenPages;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='showGapBetweenPages' and count(parameter)=0]"
		[Register ("showGapBetweenPages", "()Z", "GetShowGapBetweenPagesHandler")]
		public abstract bool ShowGapBetweenPages ();

		/// <summary>
		/// Cached callback for the sign-here overlay flag.
		/// </summary>
		static Delegate cb_showSignHereOverlay;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='showSignHereOverlay' and count(parameter)=0]"
		[Register ("showSignHereOverlay", "()Z", "GetShowSignHereOverlayHandler")]
		public abstract bool ShowSignHereOverlay ();

		/// <summary>
		/// Cached callback for describeContents, part of the Android Parcelable contract; every
		/// concrete subclass has to implement it.
		/// </summary>
		static Delegate cb_describeContents;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='describeContents' and count(parameter)=0]"
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public abstract int DescribeContents ();

		/// <summary>
		/// Cached callback for writeToParcel, which Android calls when a configuration is written
		/// to a Parcel; the handler converts the parcel handle and the flags integer first.
		/// </summary>
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvira.configuration']/class[@name='PdfConfiguration']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public abstract void WriteToParcel (global::Android.OS.Parcel? dest, [global::System.Runtime.InteropServices.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags);

		#pragma warning disable 0169
		/// <summary>
		/// Makes the delegate lazily: the first call finds the field null and creates it, and later
		/// calls return the cached delegate, so each callback gets one delegate for the whole
		/// process.
		/// </summary>
		static Delegate GetGetAnnotationReplyFeaturesHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetAnnotationReplyFeatures so that an
			// exception thrown by the managed property is passed to the runtime's exception
			// handling instead of unwinding through native frames.
			if (cb_getAnnotationReplyFeatures == null)
				cb_getAnnotationReplyFeatures = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnnotationReplyFeatures);
			return cb_getAnnotationReplyFeatures;
		}

		/// <summary>
		/// Called by Java with the JNI environment and the Java object; both pointers are owned by
		/// the caller for the length of the call.
		/// </summary>
		static IntPtr n_GetAnnotationReplyFeatures (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer looks up the managed peer without taking over the caller's reference.
			// The null-forgiving mark assumes a peer exists for any object that can reach this
			// callback.
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the nullable property value to a new local reference; that reference is
			// returned to Java, which frees it when the native call returns.
			return JNIEnv.ToLocalJniHandle (__this.AnnotationReplyFeatures);
		}

		/// <summary>
		/// Lazily creates and caches the int-returning delegate for the background color.
		/// </summary>
		static Delegate GetGetBackgroundColorHandler ()
		{
			if (cb_getBackgroundColor == null)
				cb_getBackgroundColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBackgroundColor);
			return cb_getBackgroundColor;
		}

		/// <summary>
		/// Returns the int unchanged; a signed 32-bit value needs no conversion between C# and
		/// Java.
		/// </summary>
		static int n_GetBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the abstract property on whichever managed subclass backs this Java object.
			return __this.BackgroundColor;
		}

		/// <summary>
		/// Lazily creates the delegate that hands the default signer string to Java.
		/// </summary>
		static Delegate GetGetDefaultSignerHandler ()
		{
			if (cb_getDefaultSigner == null)
				cb_getDefaultSigner = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDefaultSigner);
			return cb_getDefaultSigner;
		}

		static IntPtr n_GetDefaultSigner (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Each call creates a new Java string from the managed value, so Java never receives a
			// reference to managed memory.
			return JNIEnv.NewString (__this.DefaultSigner);
		}

		/// <summary>
		/// Lazily creates the delegate for the editable annotation types.
		/// </summary>
		static Delegate GetGetEditableAnnotationTypesHandler ()
		{
			if (cb_getEditableAnnotationTypes == null)
				cb_getEditableAnnotationTypes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEditableAnnotationTypes);
			return cb_getEditableAnnotationTypes;
		}

		static IntPtr n_GetEditableAnnotationTypes (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed list is converted to a Java list local reference on every call, so
			// changes made to the managed list between calls are seen the next time Java asks.
			return JavaList<EvviRa.Annotations.AnnotationType>.ToLocalJniHandle (__this.EditableAnnotationTypes);
		}

		/// <summary>
		/// Lazily creates the delegate for the enabled annotation tools.
		/// </summary>
		static Delegate GetGetEnabledAnnotationToolsHandler ()
		{
			if (cb_getEnabledAnnotationTools == null)
				cb_getEnabledAnnotationTools = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnabledAnnotationTools);
			return cb_getEnabledAnnotationTools;
		}

		static IntPtr n_GetEnabledAnnotationTools (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the AnnotationTool list to a Java list reference in the same way as the
			// annotation types.
			return JavaList<EvviRa.UI.SpecialMode.Controller.AnnotationTool>.ToLocalJniHandle (__this.EnabledAnnotationTools);
		}

		/// <summary>
		/// Lazily creates the delegate for the copy-paste feature set.
		/// </summary>
		static Delegate GetGetEnabledCopyPasteFeaturesHandler ()
		{
			if (cb_getEnabledCopyPasteFeatures == null)
				cb_getEnabledCopyPasteFeatures = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnabledCopyPasteFeatures);
			return cb_getEnabledCopyPasteFeatures;
		}

		static IntPtr n_GetEnabledCopyPasteFeatures (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The EnumSet is already a Java object, so only a new local reference to it is made;
			// no list conversion is needed.
			return JNIEnv.ToLocalJniHandle (__this.EnabledCopyPasteFeatures);
		}

		/// <summary>
		/// Lazily creates the delegate for the share feature set.
		/// </summary>
		static Delegate GetGetEnabledShareFeaturesHandler ()
		{
			if (cb_getEnabledShareFeatures == null)
				cb_getEnabledShareFeatures = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnabledShareFeatures);
			return cb_getEnabledShareFeatures;
		}

		static IntPtr n_GetEnabledShareFeatures (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a fresh local reference to the Java EnumSet held by the property.
			return JNIEnv.ToLocalJniHandle (__this.EnabledShareFeatures);
		}

		/// <summary>
		/// Lazily creates the delegate for the excluded annotation types.
		/// </summary>
		static Delegate GetGetExcludedAnnotationTypesHandler ()
		{
			if (cb_getExcludedAnnotationTypes == null)
				cb_getExcludedAnnotationTypes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExcludedAnnotationTypes);
			return cb_getExcludedAnnotationTypes;
		}

		static IntPtr n_GetExcludedAnnotationTypes (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds the Java list through JavaList's conversion, although the registered Java
			// signature names java.util.ArrayList.
			return JavaList<EvviRa.Annotations.AnnotationType>.ToLocalJniHandle (__this.ExcludedAnnotationTypes);
		}

		/// <summary>
		/// Lazily creates the delegate for the fit mode.
		/// </summary>
		static Delegate GetGetFitModeHandler ()
		{
			if (cb_getFitMode == null)
				cb_getFitMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFitMode);
			return cb_getFitMode;
		}

		static IntPtr n_GetFitMode (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the PageFitMode wrapper's Java object.
			return JNIEnv.ToLocalJniHandle (__this.FitMode);
		}

		/// <summary>
		/// Lazily creates the delegate for the low-resolution pixel count.
		/// </summary>
		static Delegate GetGetFixedLowResRenderPixelCountHandler ()
		{
			if (cb_getFixedLowResRenderPixelCount == null)
				cb_getFixedLowResRenderPixelCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFixedLowResRenderPixelCount);
			return cb_getFixedLowResRenderPixelCount;
		}

		static IntPtr n_GetFixedLowResRenderPixelCount (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the boxed Integer's handle as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.FixedLowResRenderPixelCount);
		}

		/// <summary>
		/// Lazily creates the delegate for the guide line intervals.
		/// </summary>
		static Delegate GetGetGuideLineIntervalsHandler ()
		{
			if (cb_getGuideLineIntervals == null)
				cb_getGuideLineIntervals = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGuideLineIntervals);
			return cb_getGuideLineIntervals;
		}

		static IntPtr n_GetGuideLineIntervals (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the list of Java Float wrappers into a Java list for the caller.
			return JavaList<global::Java.Lang.Float>.ToLocalJniHandle (__this.GuideLineIntervals);
		}

		/// <summary>
		/// Lazily creates the bool-returning delegate for annotation editing.
		/// </summary>
		static Delegate GetIsAnnotationEditingEnabledHandler ()
		{
			if (cb_isAnnotationEditingEnabled == null)
				cb_isAnnotationEditingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnnotationEditingEnabled);
			return cb_isAnnotationEditingEnabled;
		}

		static bool n_IsAnnotationEditingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Boolean results go back as-is; the marshal delegate type fixes the native return
			// type.
			return __this.IsAnnotationEditingEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the annotation inspector flag.
		/// </summary>
		static Delegate GetIsAnnotationInspectorEnabledHandler ()
		{
			if (cb_isAnnotationInspectorEnabled == null)
				cb_isAnnotationInspectorEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnnotationInspectorEnabled);
			return cb_isAnnotationInspectorEnabled;
		}

		static bool n_IsAnnotationInspectorEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the inspector flag from the managed subclass.
			return __this.IsAnnotationInspectorEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the rotation flag.
		/// </summary>
		static Delegate GetIsAnnotationRotationEnabledHandler ()
		{
			if (cb_isAnnotationRotationEnabled == null)
				cb_isAnnotationRotationEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnnotationRotationEnabled);
			return cb_isAnnotationRotationEnabled;
		}

		static bool n_IsAnnotationRotationEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the rotation flag from the managed subclass.
			return __this.IsAnnotationRotationEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for next-form-element auto-selection.
		/// </summary>
		static Delegate GetIsAutoSelectNextFormElementEnabledHandler ()
		{
			if (cb_isAutoSelectNextFormElementEnabled == null)
				cb_isAutoSelectNextFormElementEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutoSelectNextFormElementEnabled);
			return cb_isAutoSelectNextFormElementEnabled;
		}

		static bool n_IsAutoSelectNextFormElementEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the auto-selection flag.
			return __this.IsAutoSelectNextFormElementEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for automatic link generation.
		/// </summary>
		static Delegate GetIsAutomaticLinkGenerationEnabledHandler ()
		{
			if (cb_isAutomaticLinkGenerationEnabled == null)
				cb_isAutomaticLinkGenerationEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutomaticLinkGenerationEnabled);
			return cb_isAutomaticLinkGenerationEnabled;
		}

		static bool n_IsAutomaticLinkGenerationEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the link generation flag.
			return __this.IsAutomaticLinkGenerationEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for autosave.
		/// </summary>
		static Delegate GetIsAutosaveEnabledHandler ()
		{
			if (cb_isAutosaveEnabled == null)
				cb_isAutosaveEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutosaveEnabled);
			return cb_isAutosaveEnabled;
		}

		static bool n_IsAutosaveEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the autosave flag.
			return __this.IsAutosaveEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the copy-paste switch.
		/// </summary>
		static Delegate GetIsCopyPasteEnabledHandler ()
		{
			if (cb_isCopyPasteEnabled == null)
				cb_isCopyPasteEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCopyPasteEnabled);
			return cb_isCopyPasteEnabled;
		}

		static bool n_IsCopyPasteEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the copy-paste switch, separate from the feature set.
			return __this.IsCopyPasteEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the first-page-single flag.
		/// </summary>
		static Delegate GetIsFirstPageAlwaysSingleHandler ()
		{
			if (cb_isFirstPageAlwaysSingle == null)
				cb_isFirstPageAlwaysSingle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsFirstPageAlwaysSingle);
			return cb_isFirstPageAlwaysSingle;
		}

		static bool n_IsFirstPageAlwaysSingle (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the first-page-single flag.
			return __this.IsFirstPageAlwaysSingle;
		}

		/// <summary>
		/// Lazily creates the delegate for form editing.
		/// </summary>
		static Delegate GetIsFormEditingEnabledHandler ()
		{
			if (cb_isFormEditingEnabled == null)
				cb_isFormEditingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsFormEditingEnabled);
			return cb_isFormEditingEnabled;
		}

		static bool n_IsFormEditingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the form editing flag.
			return __this.IsFormEditingEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for color inversion.
		/// </summary>
		static Delegate GetIsInvertColorsHandler ()
		{
			if (cb_isInvertColors == null)
				cb_isInvertColors = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsInvertColors);
			return cb_isInvertColors;
		}

		static bool n_IsInvertColors (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the inversion flag.
			return __this.IsInvertColors;
		}

		/// <summary>
		/// Lazily creates the delegate for the JavaScript flag.
		/// </summary>
		static Delegate GetIsJavaScriptEnabledHandler ()
		{
			if (cb_isJavaScriptEnabled == null)
				cb_isJavaScriptEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsJavaScriptEnabled);
			return cb_isJavaScriptEnabled;
		}

		static bool n_IsJavaScriptEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the JavaScript flag.
			return __this.IsJavaScriptEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for last-viewed-page restoration.
		/// </summary>
		static Delegate GetIsLastViewedPageRestorationEnabledHandler ()
		{
			if (cb_isLastViewedPageRestorationEnabled == null)
				cb_isLastViewedPageRestorationEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsLastViewedPageRestorationEnabled);
			return cb_isLastViewedPageRestorationEnabled;
		}

		static bool n_IsLastViewedPageRestorationEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the restoration flag.
			return __this.IsLastViewedPageRestorationEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the magnifier flag.
		/// </summary>
		static Delegate GetIsMagnifierEnabledHandler ()
		{
			if (cb_isMagnifierEnabled == null)
				cb_isMagnifierEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsMagnifierEnabled);
			return cb_isMagnifierEnabled;
		}

		static bool n_IsMagnifierEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the magnifier flag.
			return __this.IsMagnifierEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for multithreaded rendering.
		/// </summary>
		static Delegate GetIsMultithreadedRenderingEnabledHandler ()
		{
			if (cb_isMultithreadedRenderingEnabled == null)
				cb_isMultithreadedRenderingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsMultithreadedRenderingEnabled);
			return cb_isMultithreadedRenderingEnabled;
		}

		static bool n_IsMultithreadedRenderingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the multithreaded rendering flag.
			return __this.IsMultithreadedRenderingEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for note annotation no-zoom handling.
		/// </summary>
		static Delegate GetIsNoteAnnotationNoZoomHandlingEnabledHandler ()
		{
			if (cb_isNoteAnnotationNoZoomHandlingEnabled == null)
				cb_isNoteAnnotationNoZoomHandlingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNoteAnnotationNoZoomHandlingEnabled);
			return cb_isNoteAnnotationNoZoomHandlingEnabled;
		}

		static bool n_IsNoteAnnotationNoZoomHandlingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the no-zoom handling flag.
			return __this.IsNoteAnnotationNoZoomHandlingEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for multiple media instances.
		/// </summary>
		static Delegate GetIsPlayingMultipleMediaInstancesEnabledHandler ()
		{
			if (cb_isPlayingMultipleMediaInstancesEnabled == null)
				cb_isPlayingMultipleMediaInstancesEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPlayingMultipleMediaInstancesEnabled);
			return cb_isPlayingMultipleMediaInstancesEnabled;
		}

		static bool n_IsPlayingMultipleMediaInstancesEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the multiple-media flag.
			return __this.IsPlayingMultipleMediaInstancesEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for redo.
		/// </summary>
		static Delegate GetIsRedoEnabledHandler ()
		{
			if (cb_isRedoEnabled == null)
				cb_isRedoEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRedoEnabled);
			return cb_isRedoEnabled;
		}

		static bool n_IsRedoEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the redo flag.
			return __this.IsRedoEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for scrollbars.
		/// </summary>
		static Delegate GetIsScrollbarsEnabledHandler ()
		{
			if (cb_isScrollbarsEnabled == null)
				cb_isScrollbarsEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsScrollbarsEnabled);
			return cb_isScrollbarsEnabled;
		}

		static bool n_IsScrollbarsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the scrollbars flag.
			return __this.IsScrollbarsEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for text selection.
		/// </summary>
		static Delegate GetIsTextSelectionEnabledHandler ()
		{
			if (cb_isTextSelectionEnabled == null)
				cb_isTextSelectionEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsTextSelectionEnabled);
			return cb_isTextSelectionEnabled;
		}

		static bool n_IsTextSelectionEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the text selection flag.
			return __this.IsTextSelectionEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the text selection popup toolbar.
		/// </summary>
		static Delegate GetIsTextSelectionPopupToolbarEnabledHandler ()
		{
			if (cb_isTextSelectionPopupToolbarEnabled == null)
				cb_isTextSelectionPopupToolbarEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsTextSelectionPopupToolbarEnabled);
			return cb_isTextSelectionPopupToolbarEnabled;
		}

		static bool n_IsTextSelectionPopupToolbarEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the popup toolbar flag.
			return __this.IsTextSelectionPopupToolbarEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for grayscale.
		/// </summary>
		static Delegate GetIsToGrayscaleHandler ()
		{
			if (cb_isToGrayscale == null)
				cb_isToGrayscale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsToGrayscale);
			return cb_isToGrayscale;
		}

		static bool n_IsToGrayscale (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the grayscale flag.
			return __this.IsToGrayscale;
		}

		/// <summary>
		/// Lazily creates the delegate for undo.
		/// </summary>
		static Delegate GetIsUndoEnabledHandler ()
		{
			if (cb_isUndoEnabled == null)
				cb_isUndoEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsUndoEnabled);
			return cb_isUndoEnabled;
		}

		static bool n_IsUndoEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the undo flag.
			return __this.IsUndoEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for video playback.
		/// </summary>
		static Delegate GetIsVideoPlaybackEnabledHandler ()
		{
			if (cb_isVideoPlaybackEnabled == null)
				cb_isVideoPlaybackEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsVideoPlaybackEnabled);
			return cb_isVideoPlaybackEnabled;
		}

		static bool n_IsVideoPlaybackEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the video playback flag.
			return __this.IsVideoPlaybackEnabled;
		}

		/// <summary>
		/// Lazily creates the object-returning delegate for the layout mode.
		/// </summary>
		static Delegate GetGetLayoutModeHandler ()
		{
			if (cb_getLayoutMode == null)
				cb_getLayoutMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLayoutMode);
			return cb_getLayoutMode;
		}

		static IntPtr n_GetLayoutMode (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the PageLayoutMode object.
			return JNIEnv.ToLocalJniHandle (__this.LayoutMode);
		}

		/// <summary>
		/// Lazily creates the delegate for the loading progress drawable.
		/// </summary>
		static Delegate GetGetLoadingProgressDrawableHandler ()
		{
			if (cb_getLoadingProgressDrawable == null)
				cb_getLoadingProgressDrawable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLoadingProgressDrawable);
			return cb_getLoadingProgressDrawable;
		}

		static IntPtr n_GetLoadingProgressDrawable (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the nullable boxed Integer as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.LoadingProgressDrawable);
		}

		/// <summary>
		/// Lazily creates the float-returning delegate for the maximum zoom.
		/// </summary>
		static Delegate GetGetMaxZoomScaleHandler ()
		{
			if (cb_getMaxZoomScale == null)
				cb_getMaxZoomScale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetMaxZoomScale);
			return cb_getMaxZoomScale;
		}

		static float n_GetMaxZoomScale (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The float goes back unconverted, for example 4.0f stays 4.0f.
			return __this.MaxZoomScale;
		}

		/// <summary>
		/// Lazily creates the int-returning delegate for the cache size.
		/// </summary>
		static Delegate GetGetMemoryCacheSizeHandler ()
		{
			if (cb_getMemoryCacheSize == null)
				cb_getMemoryCacheSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMemoryCacheSize);
			return cb_getMemoryCacheSize;
		}

		static int n_GetMemoryCacheSize (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the cache size integer unchanged.
			return __this.MemoryCacheSize;
		}

		/// <summary>
		/// Lazily creates the delegate for page padding.
		/// </summary>
		static Delegate GetGetPagePaddingHandler ()
		{
			if (cb_getPagePadding == null)
				cb_getPagePadding = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPagePadding);
			return cb_getPagePadding;
		}

		static int n_GetPagePadding (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the padding integer unchanged.
			return __this.PagePadding;
		}

		/// <summary>
		/// Lazily creates the delegate for the snap allowance.
		/// </summary>
		static Delegate GetGetResizeGuideSnapAllowanceHandler ()
		{
			if (cb_getResizeGuideSnapAllowance == null)
				cb_getResizeGuideSnapAllowance = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetResizeGuideSnapAllowance);
			return cb_getResizeGuideSnapAllowance;
		}

		static float n_GetResizeGuideSnapAllowance (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the snap allowance float unchanged.
			return __this.ResizeGuideSnapAllowance;
		}

		/// <summary>
		/// Lazily creates the delegate for the scroll direction.
		/// </summary>
		static Delegate GetGetScrollDirectionHandler ()
		{
			if (cb_getScrollDirection == null)
				cb_getScrollDirection = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScrollDirection);
			return cb_getScrollDirection;
		}

		static IntPtr n_GetScrollDirection (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the PageScrollDirection object.
			return JNIEnv.ToLocalJniHandle (__this.ScrollDirection);
		}

		/// <summary>
		/// Lazily creates the delegate for the scroll mode.
		/// </summary>
		static Delegate GetGetScrollModeHandler ()
		{
			if (cb_getScrollMode == null)
				cb_getScrollMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScrollMode);
			return cb_getScrollMode;
		}

		static IntPtr n_GetScrollMode (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the PageScrollMode object.
			return JNIEnv.ToLocalJniHandle (__this.ScrollMode);
		}

		/// <summary>
		/// Lazily creates the delegate for the selected-annotation resize flag.
		/// </summary>
		static Delegate GetGetSelectedAnnotationResizeEnabledHandler ()
		{
			if (cb_getSelectedAnnotationResizeEnabled == null)
				cb_getSelectedAnnotationResizeEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetSelectedAnnotationResizeEnabled);
			return cb_getSelectedAnnotationResizeEnabled;
		}

		static bool n_GetSelectedAnnotationResizeEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the resize flag from the property, not from a method.
			return __this.SelectedAnnotationResizeEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the resize guides flag.
		/// </summary>
		static Delegate GetGetSelectedAnnotationResizeGuidesEnabledHandler ()
		{
			if (cb_getSelectedAnnotationResizeGuidesEnabled == null)
				cb_getSelectedAnnotationResizeGuidesEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetSelectedAnnotationResizeGuidesEnabled);
			return cb_getSelectedAnnotationResizeGuidesEnabled;
		}

		static bool n_GetSelectedAnnotationResizeGuidesEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the resize guides flag.
			return __this.SelectedAnnotationResizeGuidesEnabled;
		}

		/// <summary>
		/// Lazily creates the delegate for the signature appearance.
		/// </summary>
		static Delegate GetGetSignatureAppearanceHandler ()
		{
			if (cb_getSignatureAppearance == null)
				cb_getSignatureAppearance = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignatureAppearance);
			return cb_getSignatureAppearance;
		}

		static IntPtr n_GetSignatureAppearance (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference for the nullable appearance object.
			return JNIEnv.ToLocalJniHandle (__this.SignatureAppearance);
		}

		/// <summary>
		/// Lazily creates the delegate for the certificate selection mode.
		/// </summary>
		static Delegate GetGetSignatureCertificateSelectionModeHandler ()
		{
			if (cb_getSignatureCertificateSelectionMode == null)
				cb_getSignatureCertificateSelectionMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignatureCertificateSelectionMode);
			return cb_getSignatureCertificateSelectionMode;
		}

		static IntPtr n_GetSignatureCertificateSelectionMode (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the selection mode object.
			return JNIEnv.ToLocalJniHandle (__this.SignatureCertificateSelectionMode);
		}

		/// <summary>
		/// Lazily creates the delegate for the signature color options.
		/// </summary>
		static Delegate GetGetSignatureColorOptionsHandler ()
		{
			if (cb_getSignatureColorOptions == null)
				cb_getSignatureColorOptions = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignatureColorOptions);
			return cb_getSignatureColorOptions;
		}

		static IntPtr n_GetSignatureColorOptions (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the interface-typed value to a local reference.
			return JNIEnv.ToLocalJniHandle (__this.SignatureColorOptions);
		}

		/// <summary>
		/// Lazily creates the delegate for the signature creation modes.
		/// </summary>
		static Delegate GetGetSignatureCreationModesHandler ()
		{
			if (cb_getSignatureCreationModes == null)
				cb_getSignatureCreationModes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignatureCreationModes);
			return cb_getSignatureCreationModes;
		}

		static IntPtr n_GetSignatureCreationModes (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed creation mode list into a new Java list reference.
			return JavaList<EvviRa.Configuration.Signatures.SignatureCreationMode>.ToLocalJniHandle (__this.SignatureCreationModes);
		}

		/// <summary>
		/// Lazily creates the delegate for the picker orientation.
		/// </summary>
		static Delegate GetGetSignaturePickerOrientationHandler ()
		{
			if (cb_getSignaturePickerOrientation == null)
				cb_getSignaturePickerOrientation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignaturePickerOrientation);
			return cb_getSignaturePickerOrientation;
		}

		static IntPtr n_GetSignaturePickerOrientation (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the orientation object.
			return JNIEnv.ToLocalJniHandle (__this.SignaturePickerOrientation);
		}

		/// <summary>
		/// Lazily creates the delegate for the saving strategy.
		/// </summary>
		static Delegate GetGetSignatureSavingStrategyHandler ()
		{
			if (cb_getSignatureSavingStrategy == null)
				cb_getSignatureSavingStrategy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignatureSavingStrategy);
			return cb_getSignatureSavingStrategy;
		}

		static IntPtr n_GetSignatureSavingStrategy (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the strategy object.
			return JNIEnv.ToLocalJniHandle (__this.SignatureSavingStrategy);
		}

		/// <summary>
		/// Lazily creates the delegate for the start zoom scale.
		/// </summary>
		static Delegate GetGetStartZoomScaleHandler ()
		{
			if (cb_getStartZoomScale == null)
				cb_getStartZoomScale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetStartZoomScale);
			return cb_getStartZoomScale;
		}

		static float n_GetStartZoomScale (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the starting zoom float unchanged.
			return __this.StartZoomScale;
		}

		/// <summary>
		/// Lazily creates the delegate for the theme mode.
		/// </summary>
		static Delegate GetGetThemeModeHandler ()
		{
			if (cb_getThemeMode == null)
				cb_getThemeMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetThemeMode);
			return cb_getThemeMode;
		}

		static IntPtr n_GetThemeMode (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the ThemeMode object.
			return JNIEnv.ToLocalJniHandle (__this.ThemeMode);
		}

		/// <summary>
		/// Lazily creates and caches the delegate for A.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls A on the managed subclass and converts the resulting dictionary with
			// JavaDictionary into a Java map local reference.
			return JavaDictionary<string, EvviRa.Utils.Size>.ToLocalJniHandle (__this.A ());
		}

		/// <summary>
		/// Lazily creates the delegate for the bookmarks flag.
		/// </summary>
		static Delegate GetAllowMultipleBookmarksPerPageHandler ()
		{
			if (cb_allowMultipleBookmarksPerPage == null)
				cb_allowMultipleBookmarksPerPage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_AllowMultipleBookmarksPerPage);
			return cb_allowMultipleBookmarksPerPage;
		}

		static bool n_AllowMultipleBookmarksPerPage (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the method form of the member; the result is returned as a boolean.
			return __this.AllowMultipleBookmarksPerPage ();
		}

		/// <summary>
		/// Lazily creates the delegate for edge-tap scroll animation.
		/// </summary>
		static Delegate GetAnimateScrollOnEdgeTapsHandler ()
		{
			if (cb_animateScrollOnEdgeTaps == null)
				cb_animateScrollOnEdgeTaps = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_AnimateScrollOnEdgeTaps);
			return cb_animateScrollOnEdgeTaps;
		}

		static bool n_AnimateScrollOnEdgeTaps (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the animation method on the managed subclass.
			return __this.AnimateScrollOnEdgeTaps ();
		}

		/// <summary>
		/// Lazily creates the delegate for the minimum annotation size, the only handler that
		/// receives an argument from Java.
		/// </summary>
		static Delegate GetGetMinimumAnnotationSize_Ljava_lang_Class_Handler ()
		{
			if (cb_getMinimumAnnotationSize_Ljava_lang_Class_ == null)
				cb_getMinimumAnnotationSize_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetMinimumAnnotationSize_Ljava_lang_Class_);
			return cb_getMinimumAnnotationSize_Ljava_lang_Class_;
		}

		/// <summary>
		/// The extra IntPtr is the Java Class argument, owned by the caller like the object
		/// pointer.
		/// </summary>
		static IntPtr n_GetMinimumAnnotationSize_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_annotationType)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Class without taking ownership; a null Java argument arrives here as a
			// null managed Class.
			global::Java.Lang.Class? annotationType = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_annotationType, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual member, which goes back into Java if the subclass does not
			// override it, then returns the Size as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetMinimumAnnotationSize (annotationType));
		}

		/// <summary>
		/// Lazily creates the delegate for edge-tap scrolling.
		/// </summary>
		static Delegate GetScrollOnEdgeTapEnabledHandler ()
		{
			if (cb_scrollOnEdgeTapEnabled == null)
				cb_scrollOnEdgeTapEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ScrollOnEdgeTapEnabled);
			return cb_scrollOnEdgeTapEnabled;
		}

		static bool n_ScrollOnEdgeTapEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the edge-tap method on the managed subclass.
			return __this.ScrollOnEdgeTapEnabled ();
		}

		/// <summary>
		/// Lazily creates the int-returning delegate for the edge-tap margin.
		/// </summary>
		static Delegate GetScrollOnEdgeTapMarginHandler ()
		{
			if (cb_scrollOnEdgeTapMargin == null)
				cb_scrollOnEdgeTapMargin = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ScrollOnEdgeTapMargin);
			return cb_scrollOnEdgeTapMargin;
		}

		static int n_ScrollOnEdgeTapMargin (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the margin integer from the method form.
			return __this.ScrollOnEdgeTapMargin ();
		}

		/// <summary>
		/// Lazily creates the delegate for zoom-out bounce.
		/// </summary>
		static Delegate GetShouldZoomOutBounceHandler ()
		{
			if (cb_shouldZoomOutBounce == null)
				cb_shouldZoomOutBounce = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldZoomOutBounce);
			return cb_shouldZoomOutBounce;
		}

		static bool n_ShouldZoomOutBounce (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls ShouldZoomOutBounce on the managed subclass.
			return __this.ShouldZoomOutBounce ();
		}

		/// <summary>
		/// Lazily creates the delegate for the page gap flag.
		/// </summary>
		static Delegate GetShowGapBetweenPagesHandler ()
		{
			if (cb_showGapBetweenPages == null)
				cb_showGapBetweenPages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShowGapBetweenPages);
			return cb_showGapBetweenPages;
		}

		static bool n_ShowGapBetweenPages (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls ShowGapBetweenPages on the managed subclass.
			return __this.ShowGapBetweenPages ();
		}

		/// <summary>
		/// Lazily creates the delegate for the sign-here overlay.
		/// </summary>
		static Delegate GetShowSignHereOverlayHandler ()
		{
			if (cb_showSignHereOverlay == null)
				cb_showSignHereOverlay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShowSignHereOverlay);
			return cb_showSignHereOverlay;
		}

		static bool n_ShowSignHereOverlay (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls ShowSignHereOverlay on the managed subclass.
			return __this.ShowSignHereOverlay ();
		}

		/// <summary>
		/// Lazily creates the delegate for describeContents.
		/// </summary>
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the subclass's Parcelable content description as an int.
			return __this.DescribeContents ();
		}

		/// <summary>
		/// Lazily creates the void delegate for writeToParcel, which takes a parcel handle and an
		/// int.
		/// </summary>
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Java passes the destination parcel and the write flags as raw JNI values; nothing is
		/// returned.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
		{
			global::EvviRa.Configuration.PdfConfiguration __this = global::Java.Lang.Object.GetObject<global::EvviRa.Configuration.PdfConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the parcel without taking over the caller's reference; a null handle gives a
			// null Parcel, which the nullable parameter permits.
			global::Android.OS.Parcel? dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			// The flags integer is cast to the enum without checking it, so a native 1 becomes
			// ParcelableWriteFlags.ReturnValue and unknown bits pass through unchanged.
			global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			// Passes the parcel and flags to the subclass, which writes its own state; the handler
			// does no writing itself.
			__this.WriteToParcel (dest, flags);
		}
		#pragma warning restore 0169
	}
}
