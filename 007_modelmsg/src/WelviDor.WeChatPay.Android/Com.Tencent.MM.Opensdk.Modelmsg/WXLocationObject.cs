/*
 * Exposes a Java location media object to managed code through JNI. The Lat and Lng properties
 * read and write the Java object's double fields, and the constructors create its Java peer.
 * CheckArgs, Serialize, Type and Unserialize forward to the Java methods through virtual dispatch.
 * The static Get…Handler and n_… pairs run the other way: they let Java calls reach managed
 * overrides in subclasses. All instances share the static _members table, which caches the Java
 * class reference and the field and method IDs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.MM.Opensdk.Modelmsg {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']"
	[global::Android.Runtime.Register ("com/tencent/mm/opensdk/modelmsg/WXLocationObject", DoNotGenerateAcw=true)]
	public class WXLocationObject : global::Java.Lang.Object, global::Com.Tencent.MM.Opensdk.Modelmsg.WXMediaMessage.IMediaObject {
		/// <summary>
		/// Each static delegate caches the JNI callback made by its Get…Handler method. The cache
		/// is filled on first request and reused after that, so each native wrapper is built once
		/// per process rather than once per instance.
		/// </summary>
		static Delegate cb_checkArgs;
		static Delegate cb_serialize_Landroid_os_Bundle_;
		static Delegate cb_type;
		static Delegate cb_unserialize_Landroid_os_Bundle_;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/field[@name='lat']"
		[Register ("lat")]
		public double Lat {
			get {
				// The key is the Java field name, a dot, then the JNI type signature; D means
				// double. The lookup goes through the shared _members table, so each read costs
				// one JNI field access and no managed value is cached.
				var __v = _members.InstanceFields.GetDoubleValue ("lat.D", this);
				return __v;
			}
			set {
				try {
					// Writes straight into the Java object's field, so the next Java-side read of
					// lat, such as during serialize, sees this value at once.
					_members.InstanceFields.SetValue ("lat.D", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/field[@name='lng']"
		[Register ("lng")]
		public double Lng {
			get {
				// Same pattern as Lat: a live JNI read of the Java double field lng, with no
				// managed copy kept between calls.
				var __v = _members.InstanceFields.GetDoubleValue ("lng.D", this);
				return __v;
			}
			set {
				try {
					// Stores the value in the Java field lng, so Java code such as checkArgs or
					// serialize uses it without any further sync step.
					_members.InstanceFields.SetValue ("lng.D", this, value);
				} finally {
				}
			}
		}
		/// <summary>
		/// Returns the JNI handle of the Java class that _members resolved. It hides the base class
		/// member with the same name, so code that works with this type gets this class rather than
		/// a base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the Java.Interop base machinery at this class's member table, so every field and
		/// method lookup inherited from the base resolves against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle, which the base class uses to decide whether a call comes from
		/// this exact type or from a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass, so the base class can tell a call on this
		/// type from a call on a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One table shared by all instances, keyed by the JNI class name. The Lat, Lng and method
		/// wrappers above and below all depend on it, so it must stay in step with the registered
		/// class name.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/tencent/mm/opensdk/modelmsg/WXLocationObject", typeof (WXLocationObject));

	// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
		public static class InterfaceConsts {
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_APPBRAND")]
			public const int TypeAppbrand = (int) 33;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_APPDATA")]
			public const int TypeAppdata = (int) 7;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_CARD_SHARE")]
			public const int TypeCardShare = (int) 16;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_DESIGNER_SHARED")]
			public const int TypeDesignerShared = (int) 25;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_DEVICE_ACCESS")]
			public const int TypeDeviceAccess = (int) 12;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_EMOJI")]
			public const int TypeEmoji = (int) 8;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_EMOJILIST_SHARED")]
			public const int TypeEmojilistShared = (int) 27;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_EMOTICON_GIFT")]
			public const int TypeEmoticonGift = (int) 11;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_EMOTICON_SHARED")]
			public const int TypeEmoticonShared = (int) 15;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_EMOTIONLIST_SHARED")]
			public const int TypeEmotionlistShared = (int) 26;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_FILE")]
			public const int TypeFile = (int) 6;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_GAME_VIDEO_FILE")]
			public const int TypeGameVideoFile = (int) 39;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_GIFTCARD")]
			public const int TypeGiftcard = (int) 34;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_IMAGE")]
			public const int TypeImage = (int) 2;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_LOCATION")]
			public const int TypeLocation = (int) 30;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_LOCATION_SHARE")]
			public const int TypeLocationShare = (int) 17;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_MALL_PRODUCT")]
			public const int TypeMallProduct = (int) 13;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_MUSIC")]
			public const int TypeMusic = (int) 3;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_NOTE")]
			public const int TypeNote = (int) 24;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_OLD_TV")]
			public const int TypeOldTv = (int) 14;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_OPENSDK_APPBRAND")]
			public const int TypeOpensdkAppbrand = (int) 36;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_PRODUCT")]
			public const int TypeProduct = (int) 10;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_RECORD")]
			public const int TypeRecord = (int) 19;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_TEXT")]
			public const int TypeText = (int) 1;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_TV")]
			public const int TypeTv = (int) 20;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_UNKNOWN")]
			public const int TypeUnknown = (int) 0;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_URL")]
			public const int TypeUrl = (int) 5;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_VIDEO")]
			public const int TypeVideo = (int) 4;
			
			
			// The following are fields from: `com.tencent.mm.opensdk.modelmsg.WXMediaMessage.IMediaObject`
			[global::Android.Runtime.Register ("TYPE_VIDEO_FILE")]
			public const int TypeVideoFile = (int) 38;
		}

		/// <summary>
		/// Used when an existing Java object is wrapped rather than created. transfer says whether
		/// this wrapper takes ownership of the given JNI reference.
		/// </summary>
		protected WXLocationObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/constructor[@name='WXLocationObject' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe WXLocationObject () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a peer handle is already set, for example because the Java side created the
			// object and this wrapper was activated for it, the constructor stops here so no
			// second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The signature ()V selects the no-argument Java constructor. Passing GetType()
				// lets a managed subclass supply its own runtime type to the peer machinery.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes ownership of the local reference returned by StartCreateInstance. This
				// must happen before FinishCreateInstance, which runs the Java constructor on the
				// handle of this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object just allocated. Until this returns, the
				// Java fields such as lat and lng hold no values from the constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/constructor[@name='WXLocationObject' and count(parameter)=2 and parameter[1][@type='double'] and parameter[2][@type='double']]"
		[Register (".ctor", "(DD)V", "")]
		public unsafe WXLocationObject (double p0, double p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the no-argument constructor: an already attached peer means no new
			// Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The argument buffer is placed on the stack and lives only for this call. Both
				// JNI calls below read it before the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// p0 is the first double, p1 the second. The Java parameter names are not visible
				// here, so their order follows the Java constructor's (DD)V signature.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// The signature (DD)V selects the Java constructor taking two doubles, for example
				// (31.2, 121.5), with no return value.
				var __r = _members.InstanceMethods.StartCreateInstance ("(DD)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(DD)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// The third argument of the Register attribute on CheckArgs names this method. The runtime
		/// calls it when a managed subclass overrides CheckArgs and needs a native callback bound
		/// to the Java method.
		/// </summary>
		static Delegate GetCheckArgsHandler ()
		{
			if (cb_checkArgs == null)
				cb_checkArgs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckArgs);
			return cb_checkArgs;
		}

		static bool n_CheckArgs (IntPtr jnienv, IntPtr native__this)
		{
			// Maps the JNI this reference to its managed wrapper without taking ownership of that
			// reference, because the reference belongs to the Java caller.
			global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a managed subclass override runs when Java calls checkArgs
			// on the object.
			return __this.CheckArgs ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/method[@name='checkArgs' and count(parameter)=0]"
		[Register ("checkArgs", "()Z", "GetCheckArgsHandler")]
		public virtual unsafe bool CheckArgs ()
		{
			try {
				// Virtual dispatch on the Java side, so a Java override of checkArgs runs. The
				// boolean comes straight from Java with no managed check added.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkArgs.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate GetSerialize_Landroid_os_Bundle_Handler ()
		{
			// Builds the callback delegate lazily, the first time the runtime asks for it, and
			// keeps it in the static cache.
			if (cb_serialize_Landroid_os_Bundle_ == null)
				cb_serialize_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Serialize_Landroid_os_Bundle_);
			return cb_serialize_Landroid_os_Bundle_;
		}

		static void n_Serialize_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java Bundle without owning its reference. A null JNI reference
			// from Java comes through as a null p0.
			global::Android.OS.Bundle p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Serialize (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/method[@name='serialize' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("serialize", "(Landroid/os/Bundle;)V", "GetSerialize_Landroid_os_Bundle_Handler")]
		public virtual unsafe void Serialize (global::Android.OS.Bundle p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Bundle is passed to Java as a null reference (IntPtr.Zero), so null
				// handling is left to the Java serialize method.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("serialize.(Landroid/os/Bundle;)V", this, __args);
			} finally {
			}
		}

		static Delegate GetTypeHandler ()
		{
			// Same lazy caching as the other handlers, for the int-returning type callback.
			if (cb_type == null)
				cb_type = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Type);
			return cb_type;
		}

		static int n_Type (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards Java's call on type to the managed virtual Type method, so a subclass
			// override decides the returned int.
			return __this.Type ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/method[@name='type' and count(parameter)=0]"
		[Register ("type", "()I", "GetTypeHandler")]
		public virtual unsafe int Type ()
		{
			try {
				// Returns whatever the Java type method yields. The Java TYPE_ constants listed in
				// InterfaceConsts, for example TypeLocation = 30, can be compared with this value.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("type.()I", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate GetUnserialize_Landroid_os_Bundle_Handler ()
		{
			// Lazily creates and caches the callback that routes Java unserialize calls into
			// managed code.
			if (cb_unserialize_Landroid_os_Bundle_ == null)
				cb_unserialize_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Unserialize_Landroid_os_Bundle_);
			return cb_unserialize_Landroid_os_Bundle_;
		}

		static void n_Unserialize_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.WXLocationObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like the serialize callback, this wraps the Bundle without taking ownership of the
			// JNI reference.
			global::Android.OS.Bundle p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Unserialize (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.modelmsg']/class[@name='WXLocationObject']/method[@name='unserialize' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("unserialize", "(Landroid/os/Bundle;)V", "GetUnserialize_Landroid_os_Bundle_Handler")]
		public virtual unsafe void Unserialize (global::Android.OS.Bundle p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the Bundle handle, or a Java null for a null p0, as the single argument.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Calls Java unserialize, which by its name fills this object from the Bundle.
				// Because Lat and Lng read the Java fields live, any change it makes shows up in
				// them at once.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("unserialize.(Landroid/os/Bundle;)V", this, __args);
			} finally {
			}
		}

	}
}
