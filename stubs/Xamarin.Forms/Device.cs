// Stand-in for Xamarin.Forms (not served here): Device (Android; timers and main-thread work on the one UI thread),
// Command / Command<T>, DependencyService ([assembly: Dependency] in loaded assemblies) and the UI thread itself:
// Internals.Dispatcher, a queue + timers that the host pumps, with a SynchronizationContext so awaits come back to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";
        public const string macOS = "macOS";
        public const string GTK = "GTK";
        public const string Tizen = "Tizen";
        public const string WPF = "WPF";

        public static string RuntimePlatform => Android;

        public static TargetIdiom Idiom => TargetIdiom.Phone;

        /// <summary>True when called off the UI thread (once a UI thread pumps the dispatcher).</summary>
        public static bool IsInvokeRequired => Dispatcher.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => Dispatcher.Post(action ?? throw new ArgumentNullException(nameof(action)));

        /// <summary>Calls <paramref name="callback"/> on the UI thread every <paramref name="interval"/> while it returns true.</summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback) => Dispatcher.StartTimer(interval, callback ?? throw new ArgumentNullException(nameof(callback)));

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType() ?? typeof(Label));

        public static double GetNamedSize(NamedSize size, Type targetElementType) => GetNamedSize(size, targetElementType, false);

        /// <summary>Android's sizes (sp) as Xamarin.Forms.Platform.Android reports them.</summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    return typeof(InputView).IsAssignableFrom(targetElementType) ? 18 : 14;
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: throw new ArgumentOutOfRangeException(nameof(size));
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;

        public Command(Action<object> execute) => _execute = execute ?? throw new ArgumentNullException(nameof(execute));

        public Command(Action execute) : this(o => execute())
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
            => _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));

        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);

        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A command with a typed parameter: a T is passed on; null gives default(T); another value is converted
    /// (e.g. "1" → 1) and, when it can't be, the command does nothing.</summary>
    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => { if (TryParameter(o, out var p)) execute(p); })
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action<T> execute, Func<T, bool> canExecute)
            : base(o => { if (TryParameter(o, out var p)) execute(p); }, o => TryParameter(o, out var p) && canExecute(p))
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
        }

        static bool TryParameter(object o, out T value)
        {
            value = default(T);
            if (o == null)
                return true;
            if (o is T t)
            {
                value = t;
                return true;
            }
            try
            {
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                value = (T)(type.IsEnum ? Enum.Parse(type, o.ToString(), true) : System.Convert.ChangeType(o, type, CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    public static class DependencyService
    {
        static readonly object Gate = new object();
        static readonly List<Type> Implementors = new List<Type>();
        static readonly Dictionary<Type, Type> Registered = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> Globals = new Dictionary<Type, object>();
        static readonly HashSet<Assembly> Scanned = new HashSet<Assembly>();

        /// <summary>The implementation of <typeparamref name="T"/> registered in code or with [assembly: Dependency(typeof(X))]
        /// in a loaded assembly; null when there is none.</summary>
        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (Gate)
            {
                var impl = Find(typeof(T));
                if (impl == null)
                {
                    Scan();
                    impl = Find(typeof(T));
                }
                if (impl == null)
                    return null;
                if (fetchTarget == DependencyFetchTarget.NewInstance)
                    return (T)Activator.CreateInstance(impl);
                if (!Globals.TryGetValue(impl, out var instance))
                    Globals[impl] = instance = Activator.CreateInstance(impl);
                return (T)instance;
            }
        }

        public static void Register<T>() where T : class
        {
            lock (Gate)
                if (!Implementors.Contains(typeof(T)))
                    Implementors.Add(typeof(T));
        }

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (Gate)
                Registered[typeof(T)] = typeof(TImpl);
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (Gate)
            {
                Registered[typeof(T)] = instance.GetType();
                Globals[instance.GetType()] = instance;
            }
        }

        static Type Find(Type t) => Registered.TryGetValue(t, out var r) ? r : Implementors.FirstOrDefault(t.IsAssignableFrom);

        static void Scan()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!Scanned.Add(asm) || asm.IsDynamic)
                    continue;
                try
                {
                    foreach (var a in asm.GetCustomAttributes<DependencyAttribute>())
                        if (a.Implementor != null && !Implementors.Contains(a.Implementor))
                            Implementors.Add(a.Implementor);
                }
                catch (Exception) { }
            }
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>The one UI thread of the app. Posted work and timers wait here until the host pumps: RunPending() runs what
    /// is due now, Run(token) loops until cancelled, RunUntil(condition, timeout) pumps until a condition holds. The thread
    /// that pumps becomes the UI thread and gets a SynchronizationContext, so awaits in view models resume on it.</summary>
    public static class Dispatcher
    {
        sealed class Timer
        {
            public TimeSpan Due, Interval;
            public Func<bool> Callback;
        }

        static readonly object Gate = new object();
        static readonly Queue<Action> Work = new Queue<Action>();
        static readonly List<Timer> Timers = new List<Timer>();
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        static Thread _ui;

        public static SynchronizationContext SynchronizationContext { get; } = new UISynchronizationContext();

        /// <summary>The pumping thread, or null before anyone pumped.</summary>
        public static Thread UIThread => _ui;

        public static bool IsUIThread => _ui != null && Thread.CurrentThread == _ui;

        public static bool IsInvokeRequired => _ui != null && Thread.CurrentThread != _ui;

        /// <summary>Raised (on the UI thread) with an exception thrown by posted work or a timer. Without handlers the
        /// exception propagates out of the pumping call, as an unhandled exception would crash the app.</summary>
        public static event Action<Exception> UnhandledException;

        /// <summary>Makes the calling thread the UI thread and installs the UI SynchronizationContext on it.</summary>
        public static void BindToCurrentThread()
        {
            _ui = Thread.CurrentThread;
            System.Threading.SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
        }

        public static void Post(Action action)
        {
            lock (Gate)
            {
                Work.Enqueue(action);
                Monitor.PulseAll(Gate);
            }
        }

        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (Gate)
            {
                Timers.Add(new Timer { Due = Clock.Elapsed + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(Gate);
            }
        }

        /// <summary>Number of posted work items and timers waiting.</summary>
        public static int PendingCount
        {
            get { lock (Gate) return Work.Count + Timers.Count; }
        }

        /// <summary>Runs the posted work, then the timers that are due (each at most once), then the work they posted.
        /// Returns how many callbacks ran.</summary>
        public static int RunPending()
        {
            if (_ui != Thread.CurrentThread || System.Threading.SynchronizationContext.Current != SynchronizationContext)
                BindToCurrentThread();
            var n = Drain();
            List<Timer> due;
            lock (Gate)
            {
                var now = Clock.Elapsed;
                due = Timers.Where(t => t.Due <= now).ToList();
                foreach (var t in due) Timers.Remove(t);
            }
            foreach (var t in due)
            {
                n++;
                var again = false;
                Invoke(() => again = t.Callback());
                if (again)
                    lock (Gate)
                    {
                        t.Due = Clock.Elapsed + t.Interval;
                        Timers.Add(t);
                    }
            }
            return n + Drain();
        }

        /// <summary>Pumps until <paramref name="condition"/> holds (checked after each round) or the timeout passes.</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = Clock.Elapsed + timeout;
            while (true)
            {
                RunPending();
                if (condition()) return true;
                var left = end - Clock.Elapsed;
                if (left <= TimeSpan.Zero) return false;
                Wait(left);
            }
        }

        /// <summary>The UI thread's loop: pumps until the token is cancelled.</summary>
        public static void Run(CancellationToken cancellationToken)
        {
            using (cancellationToken.Register(() => { lock (Gate) Monitor.PulseAll(Gate); }))
                while (!cancellationToken.IsCancellationRequested)
                {
                    RunPending();
                    if (!cancellationToken.IsCancellationRequested)
                        Wait(TimeSpan.FromMilliseconds(500));
                }
        }

        static void Wait(TimeSpan max)
        {
            lock (Gate)
            {
                if (Work.Count > 0) return;
                var wait = max;
                if (Timers.Count > 0)
                {
                    var next = Timers.Min(t => t.Due) - Clock.Elapsed;
                    if (next < wait) wait = next;
                }
                if (wait > TimeSpan.Zero)
                    Monitor.Wait(Gate, wait);
            }
        }

        static int Drain()
        {
            var n = 0;
            while (true)
            {
                Action a;
                lock (Gate)
                {
                    if (Work.Count == 0) return n;
                    a = Work.Dequeue();
                }
                n++;
                Invoke(a);
            }
        }

        static void Invoke(Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                var h = UnhandledException;
                if (h == null) ExceptionDispatchInfo.Capture(ex).Throw();
                h(ex);
            }
        }

        sealed class UISynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Dispatcher.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUIThread || _ui == null)
                {
                    d(state);
                    return;
                }
                Exception error = null;
                using (var done = new ManualResetEventSlim())
                {
                    Dispatcher.Post(() =>
                    {
                        try { d(state); }
                        catch (Exception ex) { error = ex; }
                        finally { done.Set(); }
                    });
                    done.Wait();
                }
                if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
