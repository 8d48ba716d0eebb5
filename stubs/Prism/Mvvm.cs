// Stand-in for Prism.Mvvm and Prism.Commands (Prism.Core / Prism.Forms 7.1, not served here): BindableBase, DelegateCommand<T>,
// the ViewModelLocator attached property and the view-model lookup (registered pair, else Views.X -> ViewModels.XViewModel).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }

    public static class ViewModelLocationProvider
    {
        static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>();
        static readonly Dictionary<Type, Type> found = new Dictionary<Type, Type>();
        static Func<object, Type, object> factory = (view, type) => Activator.CreateInstance(type);

        public static void SetDefaultViewModelFactory(Func<object, Type, object> viewModelFactory) => factory = viewModelFactory;

        public static void Register(string viewTypeName, Type viewModelType) => registered[viewTypeName] = viewModelType;

        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            var viewModelType = GetViewModelType(view.GetType());
            if (viewModelType != null)
                setDataContextCallback(view, factory(view, viewModelType));
        }

        /// <summary>Prism's convention: X.Views.YPage -> X.ViewModels.YPageViewModel (YView -> YViewModel), looked up in the
        /// view's assembly, then in every loaded assembly by full name, then by simple name.</summary>
        static Type GetViewModelType(Type viewType)
        {
            if (registered.TryGetValue(viewType.ToString(), out var type))
                return type;
            lock (found)
            {
                if (found.TryGetValue(viewType, out type))
                    return type;
                var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
                var suffix = viewName.EndsWith("View") ? "Model" : "ViewModel";
                var fullName = viewName + suffix;
                var simpleName = viewType.Name + suffix;
                // Prism's own convention looks only in the view's assembly; the search of every
                // loaded assembly and the match on simple name are this stub's, so a class with
                // the same simple name in another namespace can be taken as the view model.
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Where(t => t.IsClass && !t.IsAbstract).ToList();
                type = viewType.Assembly.GetType(fullName)
                    ?? all.FirstOrDefault(t => t.FullName == fullName)
                    ?? all.FirstOrDefault(t => t.Name == simpleName);
                found[viewType] = type;
                return type;
            }
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is bool autowire && autowire)
                ViewModelLocationProvider.AutoWireViewModelChanged(bindable, (view, viewModel) => ((BindableObject)view).BindingContext = viewModel);
        }
    }
}

namespace Prism.Commands
{
    public class DelegateCommand<T> : System.Windows.Input.ICommand
    {
        readonly Action<T> executeMethod;
        readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true)
        {
        }

        /// <summary>
        /// Prism's constructor also throws InvalidCastException when T is a value type other than
        /// Nullable; this one accepts such a T, and a null parameter through ICommand then fails in
        /// the cast.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(T parameter) => executeMethod(parameter);

        public bool CanExecute(T parameter) => canExecuteMethod(parameter);

        /// <summary>
        /// The event is raised on the calling thread here, whereas Prism's command posts it to the
        /// synchronization context it was created on when the caller is on another thread.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        void System.Windows.Input.ICommand.Execute(object parameter) => Execute((T)parameter);

        bool System.Windows.Input.ICommand.CanExecute(object parameter) => CanExecute((T)parameter);
    }
}
