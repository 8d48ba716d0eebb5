/*
 * Lets managed code use a Java report-policy class and its nested report strategies, with each
 * managed type wrapping one Java object through a JNI handle. ReportPolicy holds integer policy
 * constants and a static IsValid check. Every other nested class derives from ReportStrategy,
 * whose IsValid and ShouldSendMessage dispatch to Java virtually. Each type owns a static
 * JniPeerMembers table that names its Java class; its constructors, properties and methods all go
 * through that table to create Java instances or call Java methods. ReportStrategy and
 * ReportByInterval also register callback handlers so that Java can reach managed overrides of
 * their virtual members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Common
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy", DoNotGenerateAcw=true)]
	public partial class ReportPolicy : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/field[@name='BATCH_AT_LAUNCH']"
		[Register ("BATCH_AT_LAUNCH")]
		public const int BatchAtLaunch = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/field[@name='BATCH_BY_INTERVAL']"
		[Register ("BATCH_BY_INTERVAL")]
		public const int BatchByInterval = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/field[@name='DAILY']"
		[Register ("DAILY")]
		public const int Daily = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/field[@name='REALTIME']"
		[Register ("REALTIME")]
		public const int Realtime = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/field[@name='WIFIONLY']"
		[Register ("WIFIONLY")]
		public const int Wifionly = (int) 5;

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared _members table instead of a
		/// separate class lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this type's member table, through which it finds method IDs and
		/// creates instances for ReportPolicy objects.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where this bound class ends and managed subclasses
		/// begin. The runtime compares an instance's type with ThresholdType to decide whether a
		/// virtual Java call can dispatch normally or must target this class directly.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this peer takes over the JNI reference or leaves it with the caller.
		/// </summary>
		protected ReportPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static member table bound to the Java class name; constructor and method IDs are looked
		/// up by string keys such as "isValid.(I)Z". As a static readonly field it is ready before
		/// any constructor or static method of this type runs.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy", typeof (ReportPolicy));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/constructor[@name='ReportPolicy' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ReportPolicy () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes a zero handle, so Handle is non-zero here only if the runtime
			// already bound this peer to a Java instance, for example when Java created the object
			// itself; creating a second Java object would replace that binding.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Passing GetType() lets a managed subclass create its own Java counterpart
				// instead of a plain ReportPolicy; "()V" selects the Java constructor that takes
				// no arguments.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The peer must hold the handle before FinishCreateInstance runs, because that
				// call invokes the Java constructor on this object's handle; TransferLocalRef
				// hands the local reference over to the peer.
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy']/method[@name='isValid' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isValid", "(I)Z", "")]
		public static unsafe bool IsValid (int p0)
		{
			// Lookup key for _members: the Java method name, a dot, then the JNI signature. (I)Z
			// means one int parameter and a boolean result.
			const string __id = "isValid.(I)Z";

			try {
				// stackalloc keeps the one-slot argument array off the heap; it stays valid until
				// IsValid returns, which covers the call.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Static call, so no instance is needed; the managed side does not compare p0 with
				// the constants above and returns whatever the Java isValid gives.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.DebugPolicy']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$DebugPolicy", DoNotGenerateAcw=true)]
		public partial class DebugPolicy : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// new hides ReportStrategy.class_ref, so this reads DebugPolicy's own Java class from
			/// its own _members.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Overridden again so that the runtime finds the DebugPolicy table, not the inherited
			/// ReportStrategy one, for DebugPolicy instances.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java DebugPolicy that already exists, passing the handle and its ownership
			/// to the base chain.
			/// </summary>
			protected DebugPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Shadows the base table with one bound to the nested Java class; the $ in the name
			/// separates outer and nested class, as in JNI class names.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$DebugPolicy", typeof (ReportPolicy.DebugPolicy));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.DebugPolicy']/constructor[@name='ReportPolicy.DebugPolicy' and count(parameter)=1 and parameter[1][@type='com.umeng.commonsdk.statistics.internal.StatTracer']]"
			[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", "")]
			public unsafe DebugPolicy (global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The handle is already set when the runtime bound this peer before the body ran;
				// in that case no new Java object is built.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null StatTracer becomes a zero handle, which Java receives as null;
					// otherwise the cast reaches the Handle of the wrapped Java object.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The signature string must match the Java constructor exactly: one StatTracer
					// argument and a void return.
					var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					// The same __args go to both calls; the stack array is still live because both
					// calls run inside this constructor.
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", this, __args);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.DefconPolicy']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$DefconPolicy", DoNotGenerateAcw=true)]
		public partial class DefconPolicy : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from DefconPolicy's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the DefconPolicy table so the runtime resolves members against the nested
			/// Java class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java DefconPolicy that already exists.
			/// </summary>
			protected DefconPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the DefconPolicy Java class; new shadows ReportStrategy._members inside
			/// this class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$DefconPolicy", typeof (ReportPolicy.DefconPolicy));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.DefconPolicy']/constructor[@name='ReportPolicy.DefconPolicy' and count(parameter)=2 and parameter[1][@type='com.umeng.commonsdk.statistics.internal.StatTracer'] and parameter[2][@type='com.umeng.commonsdk.statistics.noise.Defcon']]"
			[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/internal/StatTracer;Lcom/umeng/commonsdk/statistics/noise/Defcon;)V", "")]
			public unsafe DefconPolicy (global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p0, global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when the runtime has already bound this peer to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Two slots, filled in Java parameter order: the StatTracer first, then the
					// Defcon.
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// Each object argument is null-checked on its own, so either one may reach
					// Java as null independently of the other.
					__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
					// The signature lists both object types in the same order as __args; if the
					// order differs, no constructor is found.
					var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;Lcom/umeng/commonsdk/statistics/noise/Defcon;)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;Lcom/umeng/commonsdk/statistics/noise/Defcon;)V", this, __args);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.LatentPolicy']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$LatentPolicy", DoNotGenerateAcw=true)]
		public partial class LatentPolicy : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from LatentPolicy's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java LatentPolicy that already exists.
			/// </summary>
			protected LatentPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the LatentPolicy Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$LatentPolicy", typeof (ReportPolicy.LatentPolicy));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.LatentPolicy']/constructor[@name='ReportPolicy.LatentPolicy' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register (".ctor", "(I)V", "")]
			public unsafe LatentPolicy (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// The int goes across by value, so no handle conversion or null check is
					// needed; the managed side does not range-check it.
					__args [0] = new JniArgumentValue (p0);
					// (I)V picks the Java constructor that takes one int.
					var __id = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportAtLaunch']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportAtLaunch", DoNotGenerateAcw=true)]
		public partial class ReportAtLaunch : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from ReportAtLaunch's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportAtLaunch that already exists.
			/// </summary>
			protected ReportAtLaunch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportAtLaunch Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportAtLaunch", typeof (ReportPolicy.ReportAtLaunch));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportAtLaunch']/constructor[@name='ReportPolicy.ReportAtLaunch' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe ReportAtLaunch () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {

					// No arguments, so null is passed in place of an argument array; GetType()
					// still lets a managed subclass pick its own Java class.
					var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportByInterval']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportByInterval", DoNotGenerateAcw=true)]
		public partial class ReportByInterval : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from ReportByInterval's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportByInterval that already exists.
			/// </summary>
			protected ReportByInterval (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportByInterval Java class; its instance and static calls below
			/// resolve against this class.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportByInterval", typeof (ReportPolicy.ReportByInterval));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportByInterval']/constructor[@name='ReportPolicy.ReportByInterval' and count(parameter)=2 and parameter[1][@type='com.umeng.commonsdk.statistics.internal.StatTracer'] and parameter[2][@type='long']]"
			[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/internal/StatTracer;J)V", "")]
			public unsafe ReportByInterval (global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p0, long p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The long goes by value and matches the J in the signature; the managed side
					// does not check its range.
					__args [1] = new JniArgumentValue (p1);
					var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;J)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;J)V", this, __args);
				} finally {
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// Delegate for Java calls into getReportInterval, created on the first request and
			/// reused afterwards.
			/// </summary>
			static Delegate cb_getReportInterval;
			#pragma warning restore 0169

			/// <summary>
			/// Named in the Register attribute on the ReportInterval getter. The runtime asks for
			/// it when a managed subclass overrides ReportInterval, so that Java calls to
			/// getReportInterval reach the override.
			/// </summary>
			static Delegate GetGetReportIntervalHandler ()
			{
				// JNINativeWrapper.CreateDelegate wraps n_GetReportInterval so that a managed
				// exception is handled by the runtime instead of crossing the JNI boundary
				// unhandled.
				if (cb_getReportInterval == null)
					cb_getReportInterval = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetReportInterval);
				return cb_getReportInterval;
			}

			/// <summary>
			/// Entry point Java calls for getReportInterval on an object whose managed class
			/// supplies the member.
			/// </summary>
			static long n_GetReportInterval (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because the reference belongs to the JNI call frame; the lookup
				// must neither take nor free it.
				global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportByInterval __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportByInterval> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the virtual property, so a managed override supplies the value Java
				// receives.
				return __this.ReportInterval;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Delegate for Java calls into setReportInterval, created on first use.
			/// </summary>
			static Delegate cb_setReportInterval_J;
			#pragma warning restore 0169

			/// <summary>
			/// Named in the Register attribute on the ReportInterval setter, linking the Java
			/// setter to managed overrides.
			/// </summary>
			static Delegate GetSetReportInterval_JHandler ()
			{
				if (cb_setReportInterval_J == null)
					cb_setReportInterval_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetReportInterval_J);
				return cb_setReportInterval_J;
			}

			/// <summary>
			/// Entry point Java calls for setReportInterval; p0 is the new interval as a Java long.
			/// </summary>
			static void n_SetReportInterval_J (IntPtr jnienv, IntPtr native__this, long p0)
			{
				// Looks up the existing managed peer for the Java object without taking ownership
				// of the call's reference.
				global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportByInterval __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportByInterval> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Assigns through the virtual setter so a managed override receives the value.
				__this.ReportInterval = p0;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportByInterval']/method[@name='getReportInterval' and count(parameter)=0]"
			public virtual unsafe long ReportInterval {
				// The third Register argument names the handler getter above; the runtime uses it
				// to connect Java's getReportInterval to managed overrides.
				[Register ("getReportInterval", "()J", "GetGetReportIntervalHandler")]
				get {
					const string __id = "getReportInterval.()J";

					try {
						// For an instance whose type is ReportByInterval itself, the Java method
						// dispatches normally; for a managed subclass that defers to base, the
						// call targets this class's Java method directly instead of looping back
						// into the override.
						var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
						return __rm;
					} finally {
					}
				}
				// Setter counterpart, linked to GetSetReportInterval_JHandler in the same way.
				[Register ("setReportInterval", "(J)V", "GetSetReportInterval_JHandler")]
				set {
					const string __id = "setReportInterval.(J)V";

					try {
						var __args = stackalloc JniArgumentValue [1];
						// The new value goes to Java unchanged; any rule on allowed intervals is
						// applied by the Java setter, not here.
						__args [0] = new JniArgumentValue (value);
						_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportByInterval']/method[@name='isValidValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("isValidValue", "(I)Z", "")]
			public static unsafe bool IsValidValue (int p0)
			{
				// Takes an int even though ReportInterval is a long, so testing a long needs an
				// explicit cast, which drops the high bits of values outside int range.
				const string __id = "isValidValue.(I)Z";

				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					// Static call on the ReportByInterval Java class, returning its verdict for
					// p0.
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
					return __rm;
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportDaily']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportDaily", DoNotGenerateAcw=true)]
		public partial class ReportDaily : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from ReportDaily's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportDaily that already exists.
			/// </summary>
			protected ReportDaily (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportDaily Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportDaily", typeof (ReportPolicy.ReportDaily));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportDaily']/constructor[@name='ReportPolicy.ReportDaily' and count(parameter)=1 and parameter[1][@type='com.umeng.commonsdk.statistics.internal.StatTracer']]"
			[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", "")]
			public unsafe ReportDaily (global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null StatTracer reaches the Java constructor as null.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", this, __args);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportRealtime']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportRealtime", DoNotGenerateAcw=true)]
		public partial class ReportRealtime : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from ReportRealtime's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportRealtime that already exists.
			/// </summary>
			protected ReportRealtime (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportRealtime Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportRealtime", typeof (ReportPolicy.ReportRealtime));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportRealtime']/constructor[@name='ReportPolicy.ReportRealtime' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe ReportRealtime () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {

					// No-argument Java constructor; GetType() lets a managed subclass create its
					// own Java class.
					var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportStrategy']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportStrategy", DoNotGenerateAcw=true)]
		public partial class ReportStrategy : global::Java.Lang.Object {

			/// <summary>
			/// No new here: ReportStrategy derives straight from Java.Lang.Object, so there is no
			/// inherited class_ref to hide.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Base table for every nested strategy; each subclass overrides this to return its own
			/// table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Boundary for IsValid and ShouldSendMessage: instances of a managed subclass call
			/// these Java methods directly instead of dispatching virtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportStrategy, or a subclass of it, that already exists.
			/// </summary>
			protected ReportStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportStrategy Java class. The virtual calls below go through it even
			/// when the object is a subclass, because the methods are declared here.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportStrategy", typeof (ReportPolicy.ReportStrategy));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportStrategy']/constructor[@name='ReportPolicy.ReportStrategy' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe ReportStrategy () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {

					// With GetType() a subclass that calls this constructor still gets its own
					// Java class, not a bare ReportStrategy.
					var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// Delegate for Java calls into isValid(), created on first request.
			/// </summary>
			static Delegate cb_isValid;
			#pragma warning restore 0169

			/// <summary>
			/// Named in the Register attribute on IsValid; the runtime uses it when a managed
			/// subclass overrides IsValid.
			/// </summary>
			static Delegate GetIsValidHandler ()
			{
				if (cb_isValid == null)
					cb_isValid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsValid);
				return cb_isValid;
			}

			/// <summary>
			/// Java-to-managed bridge for isValid(): finds the managed peer and reads the virtual
			/// IsValid, so a subclass override answers.
			/// </summary>
			static bool n_IsValid (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer leaves the call-frame reference with JNI.
				global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsValid;
			}

			#pragma warning disable 0169
			/// <summary>
			/// Delegate for Java calls into shouldSendMessage(boolean), created on first request.
			/// </summary>
			static Delegate cb_shouldSendMessage_Z;
			#pragma warning restore 0169

			/// <summary>
			/// Named in the Register attribute on ShouldSendMessage and used when a managed
			/// subclass overrides it.
			/// </summary>
			static Delegate GetShouldSendMessage_ZHandler ()
			{
				if (cb_shouldSendMessage_Z == null)
					cb_shouldSendMessage_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_ShouldSendMessage_Z);
				return cb_shouldSendMessage_Z;
			}

			/// <summary>
			/// Bridge for shouldSendMessage; the delegate signature gives p0 to managed code as a
			/// bool.
			/// </summary>
			static bool n_ShouldSendMessage_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual method, so an override in a managed strategy decides what Java
				// receives.
				return __this.ShouldSendMessage (p0);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportStrategy']/method[@name='isValid' and count(parameter)=0]"
			public virtual unsafe bool IsValid {
				// Links the Java isValid() to GetIsValidHandler for managed overrides.
				[Register ("isValid", "()Z", "GetIsValidHandler")]
				get {
					const string __id = "isValid.()Z";

					try {
						// No arguments, so null is passed. This isValid() takes no parameters,
						// unlike the static ReportPolicy.IsValid(int).
						var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
						return __rm;
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportStrategy']/method[@name='shouldSendMessage' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("shouldSendMessage", "(Z)Z", "GetShouldSendMessage_ZHandler")]
			public virtual unsafe bool ShouldSendMessage (bool p0)
			{
				// (Z)Z: one boolean in, one boolean out.
				const string __id = "shouldSendMessage.(Z)Z";

				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					// Virtual dispatch runs the Java override of whichever strategy subclass this
					// object is, unless the instance is a managed subclass, in which case the call
					// targets this class directly.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportWifiOnly']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportWifiOnly", DoNotGenerateAcw=true)]
		public partial class ReportWifiOnly : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from ReportWifiOnly's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java ReportWifiOnly that already exists.
			/// </summary>
			protected ReportWifiOnly (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the ReportWifiOnly Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$ReportWifiOnly", typeof (ReportPolicy.ReportWifiOnly));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.ReportWifiOnly']/constructor[@name='ReportPolicy.ReportWifiOnly' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[Register (".ctor", "(Landroid/content/Context;)V", "")]
			public unsafe ReportWifiOnly (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null Context becomes a zero handle, which reaches Java as null; otherwise
					// the Context's own Java handle is passed.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __id = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.SmartPolicy']"
		[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/common/ReportPolicy$SmartPolicy", DoNotGenerateAcw=true)]
		public partial class SmartPolicy : global::Com.Umeng.Commonsdk.Statistics.Common.ReportPolicy.ReportStrategy {

			/// <summary>
			/// Hides the base class_ref so the handle comes from SmartPolicy's own table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java SmartPolicy that already exists.
			/// </summary>
			protected SmartPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the SmartPolicy Java class, shadowing the inherited one.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/common/ReportPolicy$SmartPolicy", typeof (ReportPolicy.SmartPolicy));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='ReportPolicy.SmartPolicy']/constructor[@name='ReportPolicy.SmartPolicy' and count(parameter)=1 and parameter[1][@type='com.umeng.commonsdk.statistics.internal.StatTracer']]"
			[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", "")]
			public unsafe SmartPolicy (global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null StatTracer reaches the Java constructor as null.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", GetType (), __args);
					SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/internal/StatTracer;)V", this, __args);
				} finally {
				}
			}

		}
	}
}
