// Stand-in for Prism.Ioc / Prism.Unity.Forms 7.1 (not served here): the container abstraction handed on to the
// Unity container, RegisterForNavigation, and PrismApplication (builds the container, RegisterTypes, OnInitialized).
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, string name);
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) => registry.RegisterInstance(typeof(T), instance);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom => registry.Register(typeof(TFrom), typeof(TTo), name);

        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
            => registry.RegisterForNavigation(typeof(TView), name ?? typeof(TView).Name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page where TViewModel : class
        {
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
            registry.RegisterForNavigation(typeof(TView), name ?? typeof(TView).Name);
        }

        public static void RegisterForNavigation(this IContainerRegistry registry, Type type, string name)
        {
            registry.Register(typeof(object), type, name);
            PageNavigationRegistry.Register(name, type);
        }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);
    }
}

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerExtension
    {
        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            Instance.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            Instance.RegisterSingleton(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            Instance.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            // a page is built with its parameterless constructor, as XAML pages are (Unity would take NavigationPage(Page root))
            if (typeof(Page).IsAssignableFrom(to) && to.GetConstructor(Type.EmptyTypes) != null)
                Instance.RegisterType(from, to, name, new InjectionConstructor());
            else
                Instance.RegisterType(from, to, name);
            return this;
        }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
            => Instance.Resolve(type, parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance)).ToArray());
    }

    public abstract class PrismApplication : Application
    {
        public const string NavigationServiceName = "PageNavigationService";

        IContainerExtension containerExtension;

        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            PlatformInitializer = initializer;
            InitializeInternal();
        }

        public IContainerProvider Container => containerExtension;

        protected INavigationService NavigationService { get; set; }

        protected IPlatformInitializer PlatformInitializer { get; }

        protected virtual void InitializeInternal()
        {
            ConfigureViewModelLocator();
            Initialize();
            OnInitialized();
        }

        protected virtual void ConfigureViewModelLocator()
        {
            // a page's view model gets a navigation service bound to that page
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) => view is Page page
                ? containerExtension.Resolve(type, (typeof(INavigationService), PageNavigationService.Create(containerExtension, page)))
                : containerExtension.Resolve(type));
        }

        protected virtual void Initialize()
        {
            containerExtension = CreateContainerExtension();
            RegisterRequiredTypes(containerExtension);
            PlatformInitializer?.RegisterTypes(containerExtension);
            RegisterTypes(containerExtension);
            NavigationService = PageNavigationService.Create(containerExtension, null);
        }

        protected virtual IContainerExtension CreateContainerExtension() => new UnityContainerExtension(new UnityContainer());

        /// <summary>
        /// Only the container and the navigation service are registered here, whereas Prism's own
        /// RegisterRequiredTypes also registers services such as IEventAggregator and
        /// IPageDialogService, so resolving those from this container fails unless RegisterTypes
        /// adds them.
        /// </summary>
        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IContainerExtension>(containerExtension);
            containerRegistry.RegisterInstance<IContainerProvider>(containerExtension);
            containerRegistry.Register<INavigationService, PageNavigationService>(NavigationServiceName);
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
