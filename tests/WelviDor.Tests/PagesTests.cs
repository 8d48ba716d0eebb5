/*
 * Starts the CoreUI app with no platform registrations and a signed-in user, then checks what the
 * app shows first, that every page can be opened, and that leaving two timed pages clears their
 * timers. Start must run before each check because it sets the static user that view models read
 * when they are built. The dispatcher is pumped with RunUntil, which returns false if its
 * condition is still unmet at the timeout. The last test compares the dispatcher's pending-work
 * count before and after a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI;
using WelviDor.App.CoreUI.ViewModels;
using WelviDor.App.CoreUI.Views;
using Xamarin.Forms;
using Xunit;
using CoreUIApp = WelviDor.App.CoreUI.App;

namespace WelviDor.Tests
{
    // 003: App 启动 (如 MainActivity) 与每个注册的页面/弹窗
    [Collection("App")]
    public class PagesTests
    {
        /// <summary>
        /// Adds no registrations, so only the app's own registrations are in the container.
        /// </summary>
        class TestInitializer : IPlatformInitializer
        {
            public void RegisterTypes(IContainerRegistry containerRegistry)
            {
            }
        }

        /// <summary>
        /// The user is static, so every call replaces the one seen by all view models built
        /// afterwards.
        /// </summary>
        static CoreUIApp Start()
        {
            // 已登录用户 (UpdateUserNamePage 的视图模型构造时读取昵称)
            BaseViewModel._userInfo = new UserInfo { AccountId = 1, NickName = "测试" };
            return new CoreUIApp(new TestInitializer());
        }

        [Fact]
        public void AppStart_ShowsBottomBarWithFiveTabsAndTheirViewModels()
        {
            var app = Start();

            // The first page shows up only after the dispatcher has run, so the test pumps it for
            // up to 10 seconds and fails if the bottom bar never becomes the current page.
            Assert.True(Xamarin.Forms.Internals.Dispatcher.RunUntil(
                () => (app.MainPage as NavigationPage)?.CurrentPage is DetailBottomBarPage, TimeSpan.FromSeconds(10)));

            var bar = (DetailBottomBarPage)((NavigationPage)app.MainPage).CurrentPage;
            Assert.IsType<DetailBottomBarPageViewModel>(bar.BindingContext);

            var tabs = bar.Children.ToList();
            // Assert.Equal compares the sequences in order, so tab order, titles and view models
            // must match position by position.
            Assert.Equal(new[] { typeof(HomePage), typeof(RecommendedGoodPage), typeof(CartPage), typeof(CategoryPage), typeof(AccountPage) },
                tabs.Select(t => t.GetType()));
            Assert.Equal(new[] { "首页", "优选", "购物车", "分类", "我的" }, tabs.Select(t => t.Title));
            Assert.Equal(new[] { typeof(HomePageViewModel), typeof(RecommendedGoodPageViewModel), typeof(CartPageViewModel), typeof(CategoryPageViewModel), typeof(AccountPageViewModel) },
                tabs.Select(t => t.BindingContext?.GetType()));
        }

        [Fact]
        public void EveryPageAndPopup_IsRegisteredAndOpensWithItsViewModel()
        {
            var app = Start();
            // These pages are expected to end up with no BindingContext.
            var noViewModel = new[] { nameof(Demo), nameof(LevelPage), nameof(MasterPage) };
            // Sorting by name keeps the failure report in a stable order.
            var pageTypes = typeof(CoreUIApp).Assembly.GetTypes()
                .Where(t => typeof(Page).IsAssignableFrom(t) && !t.IsAbstract && t.Namespace == "WelviDor.App.CoreUI.Views")
                .OrderBy(t => t.Name).ToList();
            // The lower bound keeps the loop from passing with nothing to check if the namespace
            // filter stops matching pages.
            Assert.True(pageTypes.Count >= 62, $"{pageTypes.Count} pages");

            var failures = new List<string>();
            foreach (var type in pageTypes)
            {
                try
                {
                    Assert.Equal(type, PageNavigationRegistry.GetPageType(type.Name));
                    // Resolving by the registered name with object as the service type is how the
                    // navigation registrations are looked up.
                    var page = (Page)app.Container.Resolve(typeof(object), type.Name);
                    // Turning autowiring on makes the ViewModelLocator create and bind the view
                    // model, which the next check needs.
                    if (ViewModelLocator.GetAutowireViewModel(page) == null)
                        ViewModelLocator.SetAutowireViewModel(page, true);

                    // For example, "FooView" expects "FooViewModel" and "FooPage" expects
                    // "FooPageViewModel". DradanorPage has its own name, and the three listed
                    // pages expect null.
                    var expected = type == typeof(DradanorPage) ? nameof(DradanorViewPageModel)
                        : noViewModel.Contains(type.Name) ? null
                        : type.Name + (type.Name.EndsWith("View") ? "Model" : "ViewModel");
                    Assert.Equal(expected, page.BindingContext?.GetType().Name);
                }
                catch (Exception e)
                {
                    // Failures are collected so one run reports every broken page.
                    // GetBaseException gives the innermost cause.
                    failures.Add($"{type.Name}: {e.GetBaseException().Message}");
                }
            }
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        [Fact]
        public void LeavingProductDetailOrPayPage_StopsItsTimer()
        {
            var app = Start();
            Assert.True(Xamarin.Forms.Internals.Dispatcher.RunUntil(
                () => (app.MainPage as NavigationPage)?.CurrentPage is DetailBottomBarPage, TimeSpan.FromSeconds(10)));
            // Navigation is made relative to the bottom bar page that was waited for above.
            var navigation = new PageNavigationService(app.Container) { Page = ((NavigationPage)app.MainPage).CurrentPage };

            foreach (var name in new[] { nameof(ProductDetailPage), nameof(PayPage) })
            {
                // The condition is always false, so this pumps for the full 2 seconds and lets
                // earlier work settle before the baseline count is taken.
                Xamarin.Forms.Internals.Dispatcher.RunUntil(() => false, TimeSpan.FromSeconds(2));
                var pending = Xamarin.Forms.Internals.Dispatcher.PendingCount;
                // Neither call is awaited. Their work runs when the dispatcher is pumped on the
                // next line.
                navigation.NavigateAsync(name);
                navigation.GoBackAsync();
                Xamarin.Forms.Internals.Dispatcher.RunUntil(() => false, TimeSpan.FromSeconds(2));
                // A timer still scheduled after going back would leave the pending count above the
                // baseline.
                Assert.Equal(pending, Xamarin.Forms.Internals.Dispatcher.PendingCount);
            }
        }
    }
}
