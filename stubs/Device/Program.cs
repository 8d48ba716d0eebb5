// Stand-in for the Android device (there is no phone or emulator here): a console program that does Android's part
// and no more. It launches the app's MainActivity as the launcher does (ActivityThread → OnCreate), so the real App
// starts as on a phone, pumps the Xamarin.Forms UI thread (Android's main thread: everything app-side runs there) and
// plays the phone's user from standard input, one command a line, each posted to the UI thread:
//   screen                   the visible page as an indented tree (x:Name, text, bound commands, list items)
//   tap <x:Name|text> [n]    what a finger does there; n picks the n-th match, or the n-th item of a list; an area with
//                            no name or text is found by the command its tap is bound to (`screen` shows it as tap=X)
//   type <x:Name> <text>     sets an entry's text (found by x:Name, else by placeholder, else by type); bindings carry it
//   scroll <x:Name|type>     flings that ScrollView to its end (bottom, or right when horizontal): Scrolled fires there
//   pull [x:Name|type|first] pulls a PullToRefreshLayout (Refresh) or a ListView (BeginRefresh) down to refresh
//   back | ok | cancel | wait <s> | quit
// Dialogs, toasts and loading text are printed as [alert] …, [confirm] …, [toast] …, [loading] …; after each command the
// host waits until the UI thread is idle and HTTP calls have settled. Options: --server <ApiUrl>, --home <dir> (the
// phone's storage: the app's Personal folder, where CustomersDb.db3 lives), --gallery <dir> (default <home>/gallery).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using Acr.UserDialogs;
using Android.App;
using Plugin.Media;
using Rg.Plugins.Popup.Services;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.Forms.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace Device
{
    static class Program
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static TaskCompletionSource<bool> confirm;
        static int httpInFlight;
        static long lastWork;
        static long idleTimers = long.MaxValue;
        static volatile bool stopping;

        static int Main(string[] args)
        {
            string home = null, gallery = null;
            for (var i = 0; i < args.Length; i += 2)
            {
                var value = i + 1 < args.Length ? args[i + 1] : null;
                if (args[i] == "--server" && value != null)
                    ConfigDomain.ApiUrl = value;
                else if (args[i] == "--home" && value != null)
                    home = value;
                else if (args[i] == "--gallery" && value != null)
                    gallery = value;
                else
                {
                    Console.Error.WriteLine("usage: Device [--server http://127.0.0.1:PORT/WelviDor] [--home DIR] [--gallery DIR] < commands");
                    return 2;
                }
            }
            home = Path.GetFullPath(home ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".welvidor-device"));
            gallery = Path.GetFullPath(gallery ?? Path.Combine(home, "gallery"));
            Directory.CreateDirectory(home);
            Directory.CreateDirectory(gallery);
            // Android's Personal folder (the app's files directory, where DatabaseConnection keeps CustomersDb.db3) is the
            // device's home; .NET takes it from the XDG documents directory
            var config = Directory.CreateDirectory(Path.Combine(home, ".config")).FullName;
            File.WriteAllText(Path.Combine(config, "user-dirs.dirs"), $"XDG_DOCUMENTS_DIR=\"{home}\"\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            CrossMedia.GalleryFolder = gallery;
            Console.OutputEncoding = Encoding.UTF8;

            // the installed package: name and version from the app's manifest
            using (var manifest = typeof(MainActivity).Assembly.GetManifestResourceStream("AndroidManifest.xml"))
            {
                var root = XElement.Load(manifest);
                ActivityThread.PackageName = (string)root.Attribute("package");
                ActivityThread.VersionName = (string)root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")) ?? "1.0";
            }
            DeviceDisplay.MainDisplayInfo = new DisplayInfo(ActivityThread.ScreenWidthPixels, ActivityThread.ScreenHeightPixels, ActivityThread.ScreenDensity);

            UserDialogs.Host = (kind, text) =>
            {
                if (kind != "hideloading")
                    Console.WriteLine($"[{kind}] {text}");
            };
            UserDialogs.Answer = c => Ask();
            DialogHost.Alert = (page, title, message, accept, cancel) =>
            {
                Console.WriteLine(accept == null ? $"[alert] {title}: {message}" : $"[confirm] {title}: {message} (ok={accept} / cancel={cancel})");
                // A plain alert completes at once with false, while on a phone an alert's task
                // stays pending until the user dismisses it; only a confirm waits here for an ok
                // or cancel command.
                return accept == null ? Task.FromResult(false) : Ask();
            };
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

            Console.WriteLine($"[device] {ActivityThread.PackageName} {ActivityThread.VersionName}, server {ConfigDomain.ApiUrl}, home {home}");
            var reader = new Thread(ReadCommands) { IsBackground = true, Name = "stdin" };
            Dispatcher.Post(() =>
            {
                try
                {
                    ActivityThread.Launch(typeof(MainActivity));
                }
                finally
                {
                    reader.Start();
                }
            });
            Pump();
            return 0;
        }

        // The UI thread: this (main) thread pumps the Forms dispatcher. Posted work (not the timers' ticks) marks it busy:
        // after a round only the timers wait, so more pending than that is new work.
        static void Pump()
        {
            Dispatcher.BindToCurrentThread();
            Dispatcher.UnhandledException += e => Console.WriteLine("[crash] " + e);
            var timers = 0;
            while (!stopping)
            {
                if (Dispatcher.PendingCount > timers)
                    Volatile.Write(ref lastWork, clock.ElapsedMilliseconds);
                Dispatcher.RunPending();
                timers = Dispatcher.PendingCount;
                Thread.Sleep(2);
            }
        }

        // The user: one command at a time, each run on the UI thread, then wait for the app to settle.
        static void ReadCommands()
        {
            Settle();
            var echo = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (echo)
                    Console.WriteLine("> " + line);
                var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                var rest = words.Length > 1 ? words[1].Trim() : "";
                if (words[0] == "quit")
                    break;
                if (words[0] == "wait")
                    Thread.Sleep(TimeSpan.FromSeconds(double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 1));
                else if (words[0] == "ok" || words[0] == "cancel")
                {
                    var pending = Interlocked.Exchange(ref confirm, null);
                    if (pending == null)
                        Console.WriteLine("[device] no dialog is open");
                    else
                        pending.TrySetResult(words[0] == "ok");
                }
                else
                {
                    using var done = new ManualResetEventSlim();
                    Dispatcher.Post(() =>
                    {
                        try
                        {
                            Run(words[0], rest);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("[device] " + e);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
                Settle();
            }
            stopping = true;
        }

        static Task<bool> Ask()
        {
            var pending = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            confirm = pending;
            return pending.Task;
        }

        // Settled: no work posted to the UI thread for 300 ms, no HTTP call in flight, the view models' queues drained and
        // no more runtime timers than when last settled (a Task.Delay the app awaits, up to 5 s), or a dialog waits for the
        // user; at most 30 s.
        static void Settle()
        {
            var start = clock.ElapsedMilliseconds;
            Volatile.Write(ref lastWork, start);
            while (clock.ElapsedMilliseconds - start < 30000)
            {
                Thread.Sleep(20);
                var now = clock.ElapsedMilliseconds;
                if (Volatile.Read(ref confirm) == null && (Volatile.Read(ref httpInFlight) > 0 || BaseViewModel.LoadQueue.Count > 0
                    || BaseViewModel.ApiQueue.Count > 0 || Timer.ActiveCount > idleTimers && now - start < 5000))
                    Volatile.Write(ref lastWork, now);
                else if (now - Volatile.Read(ref lastWork) >= 300)
                    break;
            }
            idleTimers = Timer.ActiveCount;
        }

        static void Run(string verb, string rest)
        {
            switch (verb)
            {
                case "screen":
                    var screen = Screen();
                    if (screen == null)
                        Console.WriteLine("(no app on screen)");
                    else
                        Print(screen, 0);
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                    var parts = rest.Split(' ', 2);
                    // The whole text is set in one step, so TextChanged fires once with the full
                    // value rather than once per keystroke, and no Completed event follows as the
                    // keyboard's return key would raise.
                    var input = All(Screen()).Select(n => n.Element).OfType<InputView>().FirstOrDefault(e => e.StyleId == parts[0])
                        ?? All(Screen()).Select(n => n.Element).OfType<InputView>().FirstOrDefault(e => e.Placeholder == parts[0])
                        ?? All(Screen()).Select(n => n.Element).OfType<InputView>().FirstOrDefault(e => e.GetType().Name == parts[0]);
                    if (input == null)
                        Console.WriteLine($"[device] no input named '{parts[0]}' on screen");
                    else
                        input.Text = parts.Length > 1 ? parts[1] : "";
                    break;
                case "back":
                    Back();
                    break;
                case "scroll":
                    if (Pick<ScrollView>(rest) is ScrollView scroll)
                    {
                        var across = scroll.Orientation == ScrollOrientation.Horizontal;
                        // The position jumps straight to the end, so Scrolled fires once at the
                        // final offset, unlike a finger's fling, which reports many positions on
                        // the way there.
                        scroll.SetScrolledPosition(across ? Math.Max(scroll.ContentSize.Width - scroll.Width, 0) : scroll.ScrollX,
                            across ? scroll.ScrollY : Math.Max(scroll.ContentSize.Height - scroll.Height, 0));
                    }
                    break;
                case "pull":
                    var pulled = Pick<View>(rest, v => v is PullToRefreshLayout || v is ListView);
                    if (pulled is PullToRefreshLayout layout ? !layout.Refresh() : pulled is ListView list && !Pulled(list))
                        Console.WriteLine($"[device] '{rest}' does not refresh now");
                    break;
                default:
                    Console.WriteLine("[device] commands: screen | tap <x:Name|text> [n] | type <x:Name> <text> | scroll <x:Name> | pull [x:Name] | back | ok | cancel | wait <s> | quit");
                    break;
            }
        }

        // ---- the screen as a tree -------------------------------------------------------------------------------

        sealed class Node
        {
            public Element Element;
            public Node Up;
            public string Line;
            public string Name;
            public string Text;
            public Action Tap;
            public bool Hidden;
            public List<Node> Items;
            public readonly List<Node> Kids = new List<Node>();
        }

        static Node Screen()
        {
            var app = Application.Current;
            if (app?.MainPage == null || ActivityThread.Current == null)
                return null;
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                var popup = PageNode(popups[popups.Count - 1], null);
                popup.Line = "(popup) " + popup.Line;
                return popup;
            }
            var modal = app.MainPage.Navigation.ModalStack;
            return PageNode(modal.Count > 0 ? modal[modal.Count - 1] : app.MainPage, null);
        }

        static Node PageNode(Page page, Node up)
        {
            var node = NewNode(page, up);
            if (page is NavigationPage navigation && navigation.CurrentPage != null)
            {
                var current = navigation.CurrentPage;
                if (NavigationPage.GetHasNavigationBar(current))
                {
                    var bar = new Node { Element = navigation, Up = node, Line = "bar" + (navigation.Navigation.NavigationStack.Count > 1 ? " ← " : " ") + Quote(current.Title) };
                    node.Kids.Add(bar);
                    var titleView = NavigationPage.GetTitleView(current);
                    if (titleView != null)
                        Add(bar, titleView);
                    foreach (var item in current.ToolbarItems)
                        bar.Kids.Add(new Node { Element = item, Up = bar, Line = "ToolbarItem " + Quote(item.Text) + Commands(item), Text = item.Text, Name = item.StyleId, Tap = item.Activate });
                }
                node.Kids.Add(PageNode(current, node));
            }
            else if (page is TabbedPage tabs && tabs.CurrentPage != null)
            {
                var bar = new Node { Element = tabs, Up = node, Line = "tabs: " + string.Join(" | ", tabs.Children.Select(t => t == tabs.CurrentPage ? "[" + t.Title + "]" : t.Title)) };
                node.Kids.Add(bar);
                foreach (var tab in tabs.Children)
                {
                    var target = tab;
                    bar.Kids.Add(new Node { Element = tab, Up = bar, Hidden = true, Text = tab.Title, Tap = () => tabs.CurrentPage = target });
                }
                node.Kids.Add(PageNode(tabs.CurrentPage, node));
            }
            else if (page is ContentPage content && content.Content != null)
                Add(node, content.Content);
            return node;
        }

        static void Add(Node up, Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var node = NewNode(element, up);
            up.Kids.Add(node);
            if (element is ListView list)
            {
                node.Items = new List<Node>();
                var index = 0;
                foreach (var cell in list.Cells.ToList())
                {
                    var item = new Node { Element = cell, Up = node, Line = $"[{++index}]" + (cell is TextCell text ? " " + Quote(text.Text) : "") };
                    var at = index - 1;
                    item.Tap = () => list.NotifyRowTapped(at);
                    node.Kids.Add(item);
                    node.Items.Add(item);
                    foreach (var child in cell.LogicalChildren)
                        Add(item, child);
                }
                return;
            }
            foreach (var child in element.LogicalChildren)
                if (child is VisualElement)
                    Add(node, child);
            // templated item lists (a HorizontalScrollView holds its items in an inner row)
            var items = element is WrapLayout || element is DynamicStackLayout || element is CarouselView.FormsPlugin.Abstractions.CarouselViewControl ? node.Kids
                : element is HorizontalScrollView scroll && scroll.ItemsSource != null ? node.Kids.SelectMany(k => k.Kids).ToList() : null;
            if (items != null)
            {
                node.Items = items.ToList();
                for (var i = 0; i < node.Items.Count; i++)
                    node.Items[i].Line = $"[{i + 1}] " + node.Items[i].Line;
            }
        }

        static Node NewNode(Element element, Node up)
        {
            var node = new Node { Element = element, Up = up, Name = element.StyleId, Text = TextOf(element) };
            var line = new StringBuilder(element.GetType().Name);
            if (node.Name != null)
                line.Append(" #").Append(node.Name);
            if (!string.IsNullOrEmpty(node.Text))
                line.Append(' ').Append(Quote(node.Text));
            switch (element)
            {
                case InputView input when !string.IsNullOrEmpty(input.Placeholder):
                    line.Append(" placeholder=").Append(Quote(input.Placeholder));
                    break;
                case Image image when image.Source != null:
                    line.Append(" src=").Append(SourceOf(image.Source));
                    break;
                case CheckBoxImg check:
                    line.Append(check.Checked ? " [x]" : " [ ]");
                    break;
                case BoxView box when box.GetBinding(BoxView.ColorProperty) != null:
                    line.Append(" color=").Append(box.Color);
                    break;
                case Xam.Forms.QRCode qr when qr.Content != null:
                    line.Append(" content=").Append(Quote(qr.Content));
                    break;
                case Microcharts.Forms.ChartView chart when chart.Chart?.Entries != null:
                    line.Append(' ').Append(string.Join(" ", chart.Chart.Entries.Select(e => $"{e.Label}={e.Value}")));
                    break;
                case Button button:
                    // SendClicked raises Clicked and runs the Command, but not Pressed or
                    // Released, which a real touch on a Button raises around the click.
                    node.Tap = button.SendClicked;
                    break;
            }
            line.Append(Commands(element));
            if (element is View view)
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                {
                    var path = (tap.GetBinding(TapGestureRecognizer.CommandProperty) as Binding)?.Path;
                    line.Append(" tap").Append(path != null ? "=" + path : "");
                    // One tap here fires every TapGestureRecognizer on the view, whatever its
                    // NumberOfTapsRequired, where a single finger tap on a phone fires only the
                    // single-tap recognizers.
                    node.Tap = node.Tap ?? (() => { foreach (var t in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) t.SendTapped(view); });
                }
            }
            if (element is VisualElement visual && !visual.IsEnabled)
                line.Append(" (disabled)");
            node.Line = line.ToString();
            return node;
        }

        static readonly Dictionary<Type, BindableProperty[]> commandProperties = new Dictionary<Type, BindableProperty[]>();

        // Bound commands: every ICommand property of the element that has a {Binding Path}.
        static string Commands(BindableObject element)
        {
            var type = element.GetType();
            if (!commandProperties.TryGetValue(type, out var properties))
                commandProperties[type] = properties = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                    .Where(f => f.FieldType == typeof(BindableProperty)).Select(f => (BindableProperty)f.GetValue(null))
                    .Where(p => p.ReturnType == typeof(ICommand)).Distinct().ToArray();
            var text = new StringBuilder();
            foreach (var property in properties)
                if (element.GetBinding(property) is Binding binding && !string.IsNullOrEmpty(binding.Path))
                    text.Append(' ').Append(property.PropertyName == "Command" ? "cmd" : property.PropertyName).Append('=').Append(binding.Path);
            return text.ToString();
        }

        static string TextOf(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.Text;
                case Button button:
                    return button.Text;
                case InputView input:
                    return input.Text;
                case Page page:
                    return page.Title;
                case TextCell cell:
                    return cell.Text;
                case WebView web: // what the page shows: an HTML page's text, or the address it loads
                    return web.Source is HtmlWebViewSource html ? System.Text.RegularExpressions.Regex.Replace(html.Html ?? "", "<[^>]+>", "") : (web.Source as UrlWebViewSource)?.Url;
                default:
                    return null;
            }
        }

        static string SourceOf(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                default:
                    return source.GetType().Name;
            }
        }

        static string Quote(string text) => text == null ? "" : "\"" + text.Replace("\n", "\\n") + "\"";

        // Pure layout (no name, text, command or tap): its children are printed in its place.
        static bool Plain(Node node) => node.Name == null && string.IsNullOrEmpty(node.Text) && node.Tap == null && node.Items == null
            && (node.Element is Layout || node.Element is BoxView) && node.Line == node.Element.GetType().Name;

        static void Print(Node node, int depth)
        {
            if (node.Hidden)
                return;
            if (node.Up != null && Plain(node))
            {
                foreach (var kid in node.Kids)
                    Print(kid, depth);
                return;
            }
            Console.WriteLine(new string(' ', depth * 2) + node.Line);
            foreach (var kid in node.Kids)
                Print(kid, depth + 1);
        }

        static IEnumerable<Node> All(Node node)
        {
            if (node == null)
                yield break;
            yield return node;
            foreach (var kid in node.Kids)
                foreach (var n in All(kid))
                    yield return n;
        }

        static List<Node> Find(Node screen, string target) => All(screen).Where(n => n.Name == target || n.Text == target && !(n.Element is Page && n.Tap == null)
            || n.Tap != null && n.Line != null && n.Line.Split(' ').Contains("tap=" + target)).ToList();

        // ---- what a finger does -----------------------------------------------------------------------------------

        static void Tap(string rest)
        {
            var words = rest.Split(' ');
            var n = 0;
            var target = words.Length > 1 && int.TryParse(words[words.Length - 1], out n) ? string.Join(" ", words.Take(words.Length - 1)) : rest;
            // Targets are found by name, text or bound command, not by screen position, so a view
            // covered by another one, or scrolled out of sight, can still be tapped here, which a
            // finger on a phone could not do.
            var matches = Find(Screen(), target);
            var list = matches.FirstOrDefault(m => m.Items != null);
            Node hit;
            if (n > 0 && list != null)
                hit = n <= list.Items.Count ? Handler(list.Items[n - 1]) : null;
            else
            {
                // the matches a finger can act on: the touch goes to the innermost element that handles it
                var handlers = matches.Select(Handler).Where(h => h != null).ToList();
                hit = handlers.Count >= Math.Max(n, 1) ? handlers[Math.Max(n, 1) - 1] : null;
            }
            if (hit == null)
                Console.WriteLine(matches.Count == 0 ? $"[device] nothing named or showing '{target}' on screen"
                    : n > 0 ? $"[device] no item/match {n} of '{target}' reacts to a tap" : $"[device] '{target}' does not react to a tap");
            else if (hit.Element is VisualElement visual && !visual.IsEnabled)
                Console.WriteLine($"[device] '{target}' is disabled");
            else
                hit.Tap();
        }

        // The element on screen a gesture acts on: by x:Name, else by type name; "first" (or nothing) takes the first that fits.
        static T Pick<T>(string target, Func<T, bool> fits = null) where T : Element
        {
            var all = All(Screen()).Select(n => n.Element).OfType<T>().Where(e => fits == null || fits(e)).ToList();
            var hit = target == "" || target == "first" ? all.FirstOrDefault()
                : all.FirstOrDefault(e => e.StyleId == target) ?? all.FirstOrDefault(e => e.GetType().Name == target);
            if (hit == null)
                Console.WriteLine($"[device] no {(typeof(T) == typeof(View) ? "pull-to-refresh" : typeof(T).Name)} '{target}' on screen");
            return hit;
        }

        static bool Pulled(ListView list)
        {
            var can = list.IsPullToRefreshEnabled && list.IsEnabled && !list.IsRefreshing;
            if (can)
                list.BeginRefresh();
            return can;
        }

        static Node Handler(Node node)
        {
            while (node != null && node.Tap == null)
                node = node.Up;
            return node;
        }

        // Android's back key: the top popup first, then the page (OnBackButtonPressed) and its NavigationPage.
        static void Back()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
                return;
            }
            if (!VisualTree.SendBackButtonPressed())
            {
                Console.WriteLine("[device] back on the first page: MainActivity finishes, the app leaves the screen");
                ActivityThread.Current?.Finish();
            }
        }

        // Counts the HTTP requests in flight (the runtime's HttpClient diagnostics).
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, (name, a, b) => true);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref httpInFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref httpInFlight);
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
