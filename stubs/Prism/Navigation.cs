// Stand-in for Prism.Navigation (Prism.Forms 7.1, not served here): parameters, the navigation-aware interfaces and
// the page navigation service. Pages are created by registered name through the container, their view models by
// the ViewModelLocator; pages are shown through Xamarin.Forms (Application.MainPage, NavigationPage Push/Pop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Unity;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// Prism's INavigationParameters also declares TryGetValue and GetValues; this stub has
    /// neither.
    /// </summary>
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        int Count { get; }
        IEnumerable<string> Keys { get; }
        object this[string key] { get; }
        T GetValue<T>(string key);
    }

    public class NavigationParameters : INavigationParameters
    {
        readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        /// <summary>From a uri query such as <c>id=3&amp;name=x</c>.</summary>
        public NavigationParameters(string query)
        {
            foreach (var pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = pair.IndexOf('=');
                Add(Uri.UnescapeDataString(i < 0 ? pair : pair.Substring(0, i)), i < 0 ? null : Uri.UnescapeDataString(pair.Substring(i + 1)));
            }
        }

        public void Add(string key, object value) => entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => entries.Any(e => e.Key == key);

        public int Count => entries.Count;

        public IEnumerable<string> Keys => entries.Select(e => e.Key);

        public object this[string key] => entries.FirstOrDefault(e => e.Key == key).Value;

        public T GetValue<T>(string key)
        {
            var value = this[key];
            return value is T t ? t : value == null ? default : (T)Convert.ChangeType(value, typeof(T));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    /// <summary>Told when its page leaves the app's pages for good (popped, or gone back past).</summary>
    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Prism's INavigationService also has NavigateAsync overloads taking a Uri; this stub accepts
    /// only string names.
    /// </summary>
    public interface INavigationService
    {
        Task<INavigationResult> GoBackAsync();
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
    }

    public interface IPageAware
    {
        Page Page { get; set; }
    }

    public static class INavigationServiceExtensions
    {
        public static Task<INavigationResult> GoBackToRootAsync(this INavigationService navigationService, INavigationParameters parameters = null)
            => ((PageNavigationService)navigationService).GoBackToRootAsync(parameters);
    }

    /// <summary>Names registered with RegisterForNavigation.</summary>
    public static class PageNavigationRegistry
    {
        static readonly Dictionary<string, Type> pages = new Dictionary<string, Type>();

        public static void Register(string name, Type pageType) => pages[name] = pageType;

        public static Type GetPageType(string name) => pages.TryGetValue(name, out var type) ? type : null;
    }

    public class PageNavigationService : INavigationService, IPageAware
    {
        static int quiet;

        protected readonly IContainerProvider Container;

        public PageNavigationService(IContainerProvider container)
        {
            Container = container;
        }

        /// <summary>The page this service navigates from (null: the application's service).</summary>
        public Page Page { get; set; }

        internal static INavigationService Create(IContainerProvider container, Page page)
        {
            var service = (INavigationService)container.Resolve(typeof(INavigationService), PrismApplication.NavigationServiceName);
            if (service is IPageAware aware)
                aware.Page = page;
            return service;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) => Run(() => Navigate(name, parameters));

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters) => Run(() => GoBack(parameters ?? new NavigationParameters()));

        public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters) => Run(() => GoBackToRoot(parameters ?? new NavigationParameters()));

        static async Task<INavigationResult> Run(Func<Task<bool>> navigation)
        {
            try
            {
                if (await navigation())
                    return new NavigationResult { Success = true };
                return new NavigationResult { Exception = new InvalidOperationException("There is no page to go back to.") };
            }
            catch (Exception ex)
            {
                // Prism hands the failure back in the result; say it too, so a page that can't be built is seen
                Console.Error.WriteLine("[navigation] " + ex);
                return new NavigationResult { Exception = ex };
            }
        }

        async Task<bool> Navigate(string uri, INavigationParameters parameters)
        {
            var segments = (uri ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
                throw new ArgumentException("Nothing to navigate to: '" + uri + "'", nameof(uri));
            var app = Application.Current;
            var next = 0;
            Page current;
            if (uri.StartsWith("/") || app.MainPage == null)
            {
                // absolute: a new MainPage; the pages after a NavigationPage are pushed into it before it is shown
                var built = new List<(Page Page, INavigationParameters Parameters)>();
                do
                {
                    var page = CreatePage(segments[next]);
                    var segmentParameters = SegmentParameters(segments[next], parameters);
                    if (built.Count > 0)
                    {
                        using (Quiet())
                            await ((NavigationPage)built[built.Count - 1].Page).PushAsync(page);
                    }
                    built.Add((page, segmentParameters));
                    next++;
                }
                while (next < segments.Length && built[built.Count - 1].Page is NavigationPage);

                var old = Leaf(app.MainPage);
                foreach (var b in built)
                    Invoke<INavigatingAware>(b.Page, a => a.OnNavigatingTo(b.Parameters));
                app.MainPage = built[0].Page;
                Invoke<INavigatedAware>(old, a => a.OnNavigatedFrom(built[0].Parameters));
                foreach (var b in built)
                    Invoke<INavigatedAware>(b.Page, a => a.OnNavigatedTo(b.Parameters));
                current = built[built.Count - 1].Page;
            }
            else
            {
                current = Page ?? app.MainPage;
            }
            for (; next < segments.Length; next++)
                current = await Push(current, CreatePage(segments[next]), SegmentParameters(segments[next], parameters));
            return true;
        }

        /// <summary>Shows <paramref name="page"/> above <paramref name="current"/>: pushed into the NavigationPage that holds it.</summary>
        protected virtual async Task<Page> Push(Page current, Page page, INavigationParameters parameters)
        {
            var host = HostOf(current);
            var covered = host != null ? host.CurrentPage : TopPage();
            Invoke<INavigatingAware>(page, a => a.OnNavigatingTo(parameters));
            using (Quiet())
            {
                if (host != null)
                    await host.PushAsync(page);
                else
                    await Application.Current.MainPage.Navigation.PushModalAsync(page);
            }
            Invoke<INavigatedAware>(covered, a => a.OnNavigatedFrom(parameters));
            Invoke<INavigatedAware>(page, a => a.OnNavigatedTo(parameters));
            return page;
        }

        protected virtual async Task<bool> GoBack(INavigationParameters parameters)
        {
            var host = HostOf(Page ?? Application.Current.MainPage);
            var stack = host?.Navigation.NavigationStack;
            if (stack != null && stack.Count > 1)
            {
                var popped = stack[stack.Count - 1];
                var revealed = stack[stack.Count - 2];
                Invoke<INavigatingAware>(revealed, a => a.OnNavigatingTo(parameters));
                using (Quiet())
                    await host.PopAsync();
                Invoke<INavigatedAware>(popped, a => a.OnNavigatedFrom(parameters));
                Invoke<INavigatedAware>(revealed, a => a.OnNavigatedTo(parameters));
                Invoke<IDestructible>(popped, d => d.Destroy());
                return true;
            }
            var modal = Application.Current.MainPage.Navigation.ModalStack;
            if (modal.Count > 0)
            {
                var popped = modal[modal.Count - 1];
                var revealed = modal.Count > 1 ? Leaf(modal[modal.Count - 2]) : Leaf(Application.Current.MainPage);
                Invoke<INavigatingAware>(revealed, a => a.OnNavigatingTo(parameters));
                using (Quiet())
                    await Application.Current.MainPage.Navigation.PopModalAsync();
                Invoke<INavigatedAware>(popped, a => a.OnNavigatedFrom(parameters));
                Invoke<INavigatedAware>(revealed, a => a.OnNavigatedTo(parameters));
                Invoke<IDestructible>(popped, d => d.Destroy());
                return true;
            }
            return false;
        }

        async Task<bool> GoBackToRoot(INavigationParameters parameters)
        {
            var host = HostOf(Page ?? Application.Current.MainPage);
            if (host == null)
                return false;
            var pages = host.Navigation.NavigationStack.ToList();
            var root = pages[0];
            Invoke<INavigatingAware>(root, a => a.OnNavigatingTo(parameters));
            using (Quiet())
                await host.PopToRootAsync();
            for (var i = pages.Count - 1; i > 0; i--)
            {
                Invoke<INavigatedAware>(pages[i], a => a.OnNavigatedFrom(parameters));
                Invoke<IDestructible>(pages[i], d => d.Destroy());
            }
            Invoke<INavigatedAware>(root, a => a.OnNavigatedTo(parameters));
            return true;
        }

        protected Page CreatePage(string segment)
        {
            var name = SegmentName(segment);
            if (PageNavigationRegistry.GetPageType(name) == null)
                throw new InvalidOperationException($"No page is registered for navigation with the name '{name}'.");
            var page = (Page)Container.Resolve(typeof(object), name);
            Autowire(page);
            if (page is MultiPage<Page> multi)
            {
                foreach (var child in multi.Children)
                {
                    Autowire(child);
                    if (child is NavigationPage childNavigation && childNavigation.CurrentPage != null)
                        Autowire(childNavigation.CurrentPage);
                }
            }
            if (page is NavigationPage navigation)
                WatchSystemBack(navigation);
            return page;
        }

        static void Autowire(Page page)
        {
            if (ViewModelLocator.GetAutowireViewModel(page) == null)
                ViewModelLocator.SetAutowireViewModel(page, true);
        }

        static string SegmentName(string segment)
        {
            var i = segment.IndexOf('?');
            return i < 0 ? segment : segment.Substring(0, i);
        }

        static INavigationParameters SegmentParameters(string segment, INavigationParameters parameters)
        {
            var i = segment.IndexOf('?');
            var result = new NavigationParameters(i < 0 ? null : segment.Substring(i + 1));
            if (parameters != null)
                foreach (var p in parameters)
                    result.Add(p.Key, p.Value);
            return result;
        }

        /// <summary>The NavigationPage that holds <paramref name="page"/> (or is it).</summary>
        protected static NavigationPage HostOf(Page page)
        {
            for (Element e = page; e != null; e = e.Parent)
                if (e is NavigationPage navigation)
                    return navigation;
            return null;
        }

        /// <summary>The shown page under any popup: the top modal page, else the MainPage, down through NavigationPages.</summary>
        protected static Page TopPage()
        {
            var main = Application.Current.MainPage;
            var modal = main?.Navigation.ModalStack;
            return Leaf(modal != null && modal.Count > 0 ? modal[modal.Count - 1] : main);
        }

        protected static Page Leaf(Page page)
        {
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        /// <summary>Calls the page and its view model; for a TabbedPage also its current tab (Prism 7.1).</summary>
        protected internal static void Invoke<T>(Page page, Action<T> action) where T : class
        {
            if (page == null)
                return;
            if (page is T view)
                action(view);
            if (page.BindingContext is T viewModel)
                action(viewModel);
            if (page is MultiPage<Page> multi && multi.CurrentPage != null)
            {
                var tab = Leaf(multi.CurrentPage);
                if (tab is T tabView)
                    action(tabView);
                if (tab.BindingContext is T tabViewModel && !ReferenceEquals(tab.BindingContext, page.BindingContext))
                    action(tabViewModel);
            }
        }

        /// <summary>While the service itself pushes or pops, the system-back handlers stay out.</summary>
        protected internal static IDisposable Quiet() => new QuietScope();

        protected internal static bool IsQuiet => quiet > 0;

        sealed class QuietScope : IDisposable
        {
            bool done;

            public QuietScope() => quiet++;

            public void Dispose()
            {
                if (!done)
                    quiet--;
                done = true;
            }
        }

        /// <summary>A page popped by the system (the back button) tells the view models, with no parameters (Prism 7.1).</summary>
        static void WatchSystemBack(NavigationPage navigation)
        {
            navigation.Popped += (sender, e) =>
            {
                if (IsQuiet)
                    return;
                var parameters = new NavigationParameters();
                Invoke<INavigatedAware>(e.Page, a => a.OnNavigatedFrom(parameters));
                Invoke<INavigatedAware>(navigation.CurrentPage, a => a.OnNavigatedTo(parameters));
                Invoke<IDestructible>(e.Page, d => d.Destroy());
            };
        }
    }
}
