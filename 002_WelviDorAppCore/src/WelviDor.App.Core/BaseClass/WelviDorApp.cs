/*
 * Prism application base that runs each view model's Appearing when its page appears.
 * BaseViewModel constructors register a command under the page type name, and the PageAppearing
 * handler attached in OnInitialized looks that name up and runs the command. The class also
 * registers NavigationPage and the popup navigation service and sets the default alert OK text.
 */
using WelviDor.App.CoreBase.IDependencyService;
using Prism;
using Prism.Ioc;
using Prism.Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using Prism.Plugin.Popups;
using Prism.Mvvm;
using Prism.Navigation;
using Acr.UserDialogs;
using WelviDor.Data;
using Newtonsoft.Json;
using WelviDor.Agent;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;

namespace WelviDor.App.CoreBase
{
    public abstract class WelviDorApp : PrismApplication
    {
        public INavigationService _navigationService;
        /// <summary>
        /// Keyed by page type name without namespace, so two page classes with the same name in
        /// different namespaces share one entry.
        /// </summary>
        public IDictionary<string, ICommand> AppearingCommands = new Dictionary<string, ICommand>();
        public WelviDorApp(IPlatformInitializer initializer = null) : base(initializer) { }
        /// <summary>
        /// The explicit cast throws if the running Application is not a WelviDorApp.
        /// </summary>
        public static WelviDorApp Current => (WelviDorApp)Application.Current;
        /// <summary>
        /// Navigation path for the start page; derived apps can override it.
        /// </summary>
        public virtual string DefaultPage
        {
            get { return "NavigationPage/DetailBottomBarPage"; }
        }

        public WelviDorApp() { }

        protected override async void OnInitialized()
        {
            Current.PageAppearing += Current_PageAppearing;
            // Default OK caption for Acr.UserDialogs alerts.
            AlertConfig.DefaultOkText = "确定";
        }

        /// <summary>
        /// Pages with no registered command, or a null one, are ignored.
        /// </summary>
        public void Current_PageAppearing(object sender, Page e)
        {
            var page = e.GetType().Name;
            if (AppearingCommands.ContainsKey(page))
            {
                if (AppearingCommands[page] != null)
                {
                    AppearingCommands[page].Execute(null);
                }
            }
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>();

            // Adds the popup-capable navigation service from Prism.Plugin.Popups.
            containerRegistry.RegisterPopupNavigationService();
        }

        private void SetMainPageFromException(Exception ex)
        {
            var layout = new StackLayout { Padding = new Thickness(40) };

            layout.Children.Add(new Label { Text = $"{ex?.GetType()?.Name ?? "Unknown Error encountered"}", FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center });

            layout.Children.Add(new ScrollView { Content = new Label { Text = $"{ex}", LineBreakMode = LineBreakMode.WordWrap, } });

            MainPage = new ContentPage { Content = layout };
        }
    }
}
