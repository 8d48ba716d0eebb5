// Stand-in for Xamarin.Forms (not served here): Application (Current, MainPage, Resources, modal stack, PageAppearing),
// Page (Appearing/Disappearing, DisplayAlert through a host hook, back button), ContentPage, NavigationPage (stack,
// attached TitleView/HasNavigationBar/HasBackButton), MultiPage<T>/TabbedPage, INavigation. A page appears when it
// becomes the one shown: MainPage set, push, pop back, modal push/pop, tab switch.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Pages track whether they are shown through SendAppearing and SendDisappearing. Both guard on
    /// HasAppeared, so a repeated call does nothing, and both pass the call on to the page shown
    /// inside (ShownChild) and report to the Application found up the parent chain. Application
    /// calls them when MainPage changes and no modal page covers it, and on each modal push or pop.
    /// NavigationPage and MultiPage call them on stack or tab changes only once they have appeared
    /// themselves. Navigation methods ignore the animated flag and always return a finished task,
    /// whereas in Xamarin.Forms the task ends when the platform transition does.
    /// </summary>
    public class Application : Element
    {
        static Application s_current;
        Page _mainPage;
        ResourceDictionary _resources;
        readonly List<Page> _modal = new List<Page>();

        public Application() => Current = this;

        public static Application Current { get => s_current; set => s_current = value; }

        public event EventHandler<Page> PageAppearing;
        public event EventHandler<Page> PageDisappearing;

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                if (ReferenceEquals(_mainPage, value))
                    return;
                OnPropertyChanging();
                var old = _mainPage;
                if (old != null)
                {
                    if (_modal.Count == 0) old.SendDisappearing();
                    RemoveLogicalChild(old);
                }
                _mainPage = value;
                InsertLogicalChild(0, value);
                OnPropertyChanged();
                if (_modal.Count == 0)
                    value.SendAppearing();
            }
        }

        internal ResourceDictionary ResourcesOrNull => _resources;

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                    Resources = new ResourceDictionary();
                return _resources;
            }
            set
            {
                if (ReferenceEquals(_resources, value))
                    return;
                if (_resources != null) _resources.ValuesChanged -= OnResourcesChanged;
                _resources = value;
                if (_resources != null) _resources.ValuesChanged += OnResourcesChanged;
                OnPropertyChanged();
                StyleResolver.ResolveSubtree(this);
            }
        }

        void OnResourcesChanged(object sender, EventArgs e) => StyleResolver.ResolveSubtree(this);

        internal IReadOnlyList<Page> ModalStack => _modal;

        internal Page TopPage => _modal.Count > 0 ? _modal[_modal.Count - 1] : _mainPage;

        internal Task PushModal(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (_modal.Contains(page)) throw new InvalidOperationException("The page is already in the modal stack.");
            var covered = TopPage;
            _modal.Add(page);
            AddLogicalChild(page);
            covered?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            if (_modal.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            var page = _modal[_modal.Count - 1];
            _modal.RemoveAt(_modal.Count - 1);
            page.SendDisappearing();
            RemoveLogicalChild(page);
            TopPage?.SendAppearing();
            return Task.FromResult(page);
        }

        internal void OnPageAppearing(Page page) => PageAppearing?.Invoke(this, page);
        internal void OnPageDisappearing(Page page) => PageDisappearing?.Invoke(this, page);

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        /// <summary>Called by the platform (activity) when the app starts / goes to the background / comes back.</summary>
        public void SendStart() => OnStart();
        public void SendSleep() => OnSleep();
        public void SendResume() => OnResume();
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        [Obsolete("IconProperty is obsolete as of 4.0.0. Please use IconImageSourceProperty instead.")]
        public static readonly BindableProperty IconProperty = IconImageSourceProperty;
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        readonly ObservableCollection<ToolbarItem> _toolbarItems = new ObservableCollection<ToolbarItem>();

        public Page()
        {
            _toolbarItems.CollectionChanged += (s, e) =>
            {
                foreach (var i in e.OldItems?.OfType<ToolbarItem>() ?? Enumerable.Empty<ToolbarItem>()) RemoveLogicalChild(i);
                foreach (var i in e.NewItems?.OfType<ToolbarItem>() ?? Enumerable.Empty<ToolbarItem>()) AddLogicalChild(i);
            };
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        [Obsolete("Icon is obsolete as of 4.0.0. Please use IconImageSource instead.")]
        public FileImageSource Icon { get => GetValue(IconImageSourceProperty) as FileImageSource; set => SetValue(IconImageSourceProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public IList<ToolbarItem> ToolbarItems => _toolbarItems;

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        internal bool HasAppeared { get; private set; }

        /// <summary>The page shown inside this one (NavigationPage / MultiPage current page).</summary>
        internal virtual Page ShownChild => null;

        public void SendAppearing()
        {
            if (HasAppeared)
                return;
            HasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            ShownChild?.SendAppearing();
            FindApplication()?.OnPageAppearing(this);
        }

        public void SendDisappearing()
        {
            if (!HasAppeared)
                return;
            HasAppeared = false;
            ShownChild?.SendDisappearing();
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            FindApplication()?.OnPageDisappearing(this);
        }

        Application FindApplication()
        {
            for (Element e = this; e != null; e = e.Parent)
                if (e is Application app)
                    return app;
            return null;
        }

        protected virtual void OnAppearing() { }

        protected virtual void OnDisappearing() { }

        /// <summary>The hardware back button: true when the page handled it (default: a modal page pops itself).</summary>
        protected virtual bool OnBackButtonPressed()
        {
            if (Parent is Application app && !ReferenceEquals(app.MainPage, this) && app.ModalStack.Contains(this))
            {
                app.PopModal();
                return true;
            }
            return false;
        }

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        /// <summary>
        /// This stub shows no dialog and does not wait for the user, as Xamarin.Forms does. The
        /// task and its answer come from DialogHost.Alert.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel) => DialogHost.Alert(this, title, message, null, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => DialogHost.Alert(this, title, message, accept, cancel);

        internal void SetTitleView(View oldView, View newView)
        {
            RemoveLogicalChild(oldView);
            AddLogicalChild(newView);
        }
    }

    public class TemplatedPage : Page { }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) =>
            {
                var page = (ContentPage)b;
                page.RemoveLogicalChild((View)o);
                page.InsertLogicalChild(0, (View)n);
            });

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) => Page = page ?? throw new ArgumentNullException(nameof(page));
        public Page Page { get; }
    }

    public class PoppedToRootEventArgs : NavigationEventArgs
    {
        public PoppedToRootEventArgs(Page page, IEnumerable<Page> poppedPages) : base(page) => PoppedPages = poppedPages;
        public IEnumerable<Page> PoppedPages { get; }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(Page), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(Page), null);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null,
            propertyChanged: (b, o, n) =>
            {
                if (b is Page page) page.SetTitleView((View)o, (View)n);
                else if (o is View old) old.Parent = null;
            });

        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);
        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static string GetBackButtonTitle(BindableObject page) => (string)page.GetValue(BackButtonTitleProperty);
        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);

        readonly List<Page> _stack = new List<Page>();
        Page _current;

        public NavigationPage() { }

        public NavigationPage(Page root) => PushAsync(root);

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }

        public Page CurrentPage
        {
            get => _current;
            private set
            {
                if (ReferenceEquals(_current, value)) return;
                OnPropertyChanging();
                _current = value;
                OnPropertyChanged();
            }
        }

        public Page RootPage => _stack.FirstOrDefault();

        internal IReadOnlyList<Page> Stack => _stack;

        internal override Page ShownChild => _current;

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;
        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (_stack.Contains(page) || (page.Parent != null && !(page.Parent is Application)))
                throw new InvalidOperationException("Page must not already have a parent.");
            var old = _current;
            _stack.Add(page);
            AddLogicalChild(page);
            CurrentPage = page;
            if (HasAppeared)
            {
                old?.SendDisappearing();
                page.SendAppearing();
            }
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (_stack.Count <= 1)
                return Task.FromResult<Page>(null);
            var page = _stack[_stack.Count - 1];
            _stack.RemoveAt(_stack.Count - 1);
            CurrentPage = _stack[_stack.Count - 1];
            if (HasAppeared)
            {
                page.SendDisappearing();
                _current.SendAppearing();
            }
            RemoveLogicalChild(page);
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1)
                return Task.CompletedTask;
            var popped = _stack.Skip(1).ToList();
            var top = _current;
            _stack.RemoveRange(1, _stack.Count - 1);
            CurrentPage = _stack[0];
            if (HasAppeared)
            {
                top.SendDisappearing();
                _current.SendAppearing();
            }
            foreach (var p in popped)
                RemoveLogicalChild(p);
            PoppedToRoot?.Invoke(this, new PoppedToRootEventArgs(_current, popped));
            return Task.CompletedTask;
        }

        internal void InsertPageBefore(Page page, Page before)
        {
            var i = _stack.IndexOf(before);
            if (i < 0) throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            if (_stack.Contains(page)) throw new ArgumentException("Cannot insert page which is already in the navigation stack");
            _stack.Insert(i, page);
            InsertLogicalChild(i, page);
        }

        internal void RemovePage(Page page)
        {
            if (ReferenceEquals(page, _current) && ReferenceEquals(page, RootPage))
                throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            if (ReferenceEquals(page, _current))
            {
                PopAsync();
                return;
            }
            if (!_stack.Remove(page))
                throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            RemoveLogicalChild(page);
        }

        protected override bool OnBackButtonPressed()
        {
            if (_current != null && _current.SendBackButtonPressed())
                return true;
            if (_stack.Count > 1)
            {
                PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class MultiPage<T> : Page where T : Page
    {
        readonly IList<T> _children;
        T _current;

        protected MultiPage()
        {
            _children = new OwnedList<T>((i, p) =>
            {
                InsertLogicalChild(i, p);
                if (_current == null) CurrentPage = p;
            }, p =>
            {
                RemoveLogicalChild(p);
                if (ReferenceEquals(_current, p)) CurrentPage = _children.FirstOrDefault();
            });
        }

        public IList<T> Children => _children;

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (ReferenceEquals(_current, value))
                    return;
                OnPropertyChanging();
                var old = _current;
                _current = value;
                OnPropertyChanged();
                if (HasAppeared)
                {
                    old?.SendDisappearing();
                    value?.SendAppearing();
                }
                OnCurrentPageChanged();
            }
        }

        internal override Page ShownChild => _current;

        public event EventHandler CurrentPageChanged;

        protected virtual void OnCurrentPageChanged() => CurrentPageChanged?.Invoke(this, EventArgs.Empty);

        protected override bool OnBackButtonPressed() => (_current != null && _current.SendBackButtonPressed()) || base.OnBackButtonPressed();
    }

    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Color SelectedTabColor { get => (Color)GetValue(SelectedTabColorProperty); set => SetValue(SelectedTabColorProperty, value); }
        public Color UnselectedTabColor { get => (Color)GetValue(UnselectedTabColorProperty); set => SetValue(UnselectedTabColorProperty, value); }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    /// <summary>An element's Navigation: the stack of the nearest NavigationPage up the tree; modal pages on the application.</summary>
    internal sealed class NavigationImpl : INavigation
    {
        readonly Element _owner;

        public NavigationImpl(Element owner) => _owner = owner;

        NavigationPage Host
        {
            get
            {
                for (var e = _owner; e != null; e = e.Parent)
                    if (e is NavigationPage n)
                        return n;
                return null;
            }
        }

        NavigationPage RequireHost => Host ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");

        Application App
        {
            get
            {
                for (var e = _owner; e != null; e = e.Parent)
                    if (e is Application a)
                        return a;
                return Application.Current;
            }
        }

        public IReadOnlyList<Page> ModalStack => App?.ModalStack ?? new Page[0];
        public IReadOnlyList<Page> NavigationStack => Host?.Stack ?? new Page[0];
        public void InsertPageBefore(Page page, Page before) => RequireHost.InsertPageBefore(page, before);
        public Task<Page> PopAsync() => RequireHost.PopAsync();
        public Task<Page> PopAsync(bool animated) => RequireHost.PopAsync(animated);
        public Task<Page> PopModalAsync() => App.PopModal();
        public Task<Page> PopModalAsync(bool animated) => App.PopModal();
        public Task PopToRootAsync() => RequireHost.PopToRootAsync();
        public Task PopToRootAsync(bool animated) => RequireHost.PopToRootAsync(animated);
        public Task PushAsync(Page page) => RequireHost.PushAsync(page);
        public Task PushAsync(Page page, bool animated) => RequireHost.PushAsync(page, animated);
        public Task PushModalAsync(Page page) => App.PushModal(page);
        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);
        public void RemovePage(Page page) => RequireHost.RemovePage(page);
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>Host hook for Page.DisplayAlert: (page, title, message, accept or null, cancel) → true for accept.
    /// The device program / tests replace it; by default the alert is printed and answered with cancel.</summary>
    public static class DialogHost
    {
        public static Func<Page, string, string, string, string, Task<bool>> Alert { get; set; } = (page, title, message, accept, cancel) =>
        {
            Console.WriteLine($"[alert] {title}: {message} [{(accept != null ? accept + "/" : "")}{cancel}] -> {cancel}");
            return Task.FromResult(false);
        };
    }

    /// <summary>Walking what is on screen (for the device program).</summary>
    public static class VisualTree
    {
        /// <summary>The page the user sees: the top modal page (else MainPage), down through NavigationPage/TabbedPage
        /// current pages. (Rg.Plugins.Popup pages sit above it, in PopupNavigation.)</summary>
        public static Page GetCurrentPage(Application app = null)
        {
            var page = (app ?? Application.Current)?.TopPage;
            while (page?.ShownChild != null)
                page = page.ShownChild;
            return page;
        }

        /// <summary>The root the back button goes to: top modal page, else MainPage. Returns false when nothing handled it
        /// (on Android the activity would then close).</summary>
        public static bool SendBackButtonPressed(Application app = null) => (app ?? Application.Current)?.TopPage?.SendBackButtonPressed() == true;

        /// <summary>The element and everything under it, depth first, in LogicalChildren order.</summary>
        public static IEnumerable<Element> Descendants(Element root)
        {
            yield return root;
            foreach (var c in root.LogicalChildren.ToList())
                foreach (var d in Descendants(c))
                    yield return d;
        }
    }
}
