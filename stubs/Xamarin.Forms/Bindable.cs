// Stand-in for Xamarin.Forms (not served here): BindableProperty / BindableObject — property values with defaults,
// validation, coercion, change callbacks, style precedence, bindings and the inherited BindingContext.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isAttached)
        {
            // Unlike Xamarin.Forms, this stub does not throw ArgumentNullException for a null
            // declaringType, and it does not throw ArgumentException when a non-null defaultValue
            // does not match returnType.
            if (propertyName == null) throw new ArgumentNullException(nameof(propertyName));
            if (returnType == null) throw new ArgumentNullException(nameof(returnType));
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                defaultValue = Activator.CreateInstance(returnType);
            PropertyName = propertyName;
            ReturnType = returnType;
            DeclaringType = declaringType;
            DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsAttached = isAttached;
        }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator, false);

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator, true);

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsAttached { get; }
        public ValidateValueDelegate ValidateValue { get; }
        public BindingPropertyChangedDelegate PropertyChanged { get; }
        public BindingPropertyChangingDelegate PropertyChanging { get; }
        public CoerceValueDelegate CoerceValue { get; }
        public CreateDefaultValueDelegate DefaultValueCreator { get; }

        public override string ToString() => (DeclaringType?.Name ?? "") + "." + PropertyName;

        static readonly Dictionary<Type, Type[]> SimpleConvertTypes = new Dictionary<Type, Type[]>
        {
            { typeof(sbyte), new[] { typeof(string), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(byte), new[] { typeof(string), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(short), new[] { typeof(string), typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(ushort), new[] { typeof(string), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(int), new[] { typeof(string), typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(uint), new[] { typeof(string), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(long), new[] { typeof(string), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(char), new[] { typeof(string), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(float), new[] { typeof(string), typeof(double) } },
            { typeof(ulong), new[] { typeof(string), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(double), new[] { typeof(string) } },
            { typeof(decimal), new[] { typeof(string) } },
        };

        /// <summary>Xamarin.Forms' conversion of a value for this property: assignable, simple numeric widening / to string,
        /// string → Uri, implicit operators. Returns false when the value does not fit.</summary>
        public bool TryConvert(ref object value)
        {
            if (value == null)
                return !ReturnType.IsValueType || Nullable.GetUnderlyingType(ReturnType) != null;
            var valueType = value.GetType();
            var type = Nullable.GetUnderlyingType(ReturnType) ?? ReturnType;
            if (type.IsAssignableFrom(valueType))
                return true;
            if (SimpleConvertTypes.TryGetValue(valueType, out var to) && Array.IndexOf(to, type) >= 0)
            {
                value = System.Convert.ChangeType(value, type);
                return true;
            }
            if (type == typeof(Uri) && value is string s)
            {
                value = new Uri(s, UriKind.RelativeOrAbsolute);
                return true;
            }
            var cast = ImplicitOperator(type, valueType, type) ?? ImplicitOperator(valueType, valueType, type);
            if (cast == null)
                return false;
            value = cast.Invoke(null, new[] { value });
            return true;
        }

        internal static MethodInfo ImplicitOperator(Type onType, Type from, Type to)
            => onType.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit"
                && to.IsAssignableFrom(m.ReturnType) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, propertyChanged: (b, o, n) => b.OnBindingContextSet());

        sealed class Slot
        {
            public object Value;
            public bool IsSet, DefaultCreated, ManuallySet, Applying;
            public int Specificity; // 0 default, 1 style, 2 local/binding
            public BindingExpression Binding;
        }

        readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();
        object _inheritedContext;
        object _bindingContextSource; // the inherited context a binding on BindingContext itself reads from

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => _inheritedContext ?? GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        Slot GetSlot(BindableProperty p, bool create)
        {
            if (!_slots.TryGetValue(p, out var s) && create)
                _slots[p] = s = new Slot();
            return s;
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            var s = GetSlot(property, false);
            if (s != null && (s.IsSet || s.DefaultCreated))
                return s.Value;
            if (property.DefaultValueCreator == null)
                return property.DefaultValue;
            s = GetSlot(property, true);
            s.Value = property.DefaultValueCreator(this);
            s.DefaultCreated = true;
            return s.Value;
        }

        public bool IsSet(BindableProperty property) => GetSlot(property, false)?.IsSet == true;

        /// <summary>Sets a local value. A OneWay/OneTime binding on the property is removed (as in Xamarin.Forms);
        /// a TwoWay/OneWayToSource binding pushes the new value to its source.</summary>
        public void SetValue(BindableProperty property, object value) => SetValueCore(property, value, clearOneWay: true, fromBinding: false, fromStyle: false);

        /// <summary>Sets a value with style precedence: it never overrides a local or bound value, and is replaced when styles
        /// are re-applied (Style setters, implicit styles, style sheets use this).</summary>
        public void SetValueFromStyle(BindableProperty property, object value) => SetValueCore(property, value, false, false, true);

        /// <summary>Sets a value without removing bindings (what the framework itself does, e.g. Button.IsEnabled from CanExecute).</summary>
        protected internal void SetValueCore(BindableProperty property, object value) => SetValueCore(property, value, false, false, false);

        internal void SetValueFromBinding(BindableProperty property, object value) => SetValueCore(property, value, false, true, false);

        void SetValueCore(BindableProperty property, object value, bool clearOneWay, bool fromBinding, bool fromStyle)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (!property.TryConvert(ref value))
                throw new ArgumentException($"Value {value ?? "null"} is an invalid value for {property.PropertyName}", nameof(value));
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
                throw new ArgumentException($"Value {value ?? "null"} is an invalid value for {property.PropertyName}", nameof(value));
            if (property.CoerceValue != null)
                value = property.CoerceValue(this, value);
            var s = GetSlot(property, true);
            if (fromStyle && s.Specificity > 1)
                return;
            if (clearOneWay && s.Binding != null && s.Binding.RealizedMode is BindingMode m && (m == BindingMode.OneWay || m == BindingMode.OneTime))
                RemoveBinding(property);
            if (clearOneWay && property == BindingContextProperty)
            {
                s.ManuallySet = true;
                _inheritedContext = null;
            }
            var old = property == BindingContextProperty ? BindingContext : GetValue(property);
            var same = Equals(old, value);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
            }
            s.Value = value;
            s.IsSet = true;
            s.Specificity = fromStyle ? 1 : 2;
            if (!fromBinding && !fromStyle && s.Binding != null && !s.Applying)
            {
                s.Applying = true;
                try { s.Binding.ApplyFromTarget(); }
                finally { s.Applying = false; }
            }
            if (!same)
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
            }
        }

        public void ClearValue(BindableProperty property)
        {
            var s = GetSlot(property, false);
            if (s == null || !s.IsSet)
                return;
            var old = GetValue(property);
            s.IsSet = false;
            s.Specificity = 0;
            s.ManuallySet = false;
            s.DefaultCreated = false;
            var now = GetValue(property);
            // Unlike Xamarin.Forms, clearing a value in this stub raises no PropertyChanging event
            // and does not call the property's PropertyChanging delegate; only the changed
            // notifications follow.
            if (!Equals(old, now))
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, now);
            }
        }

        /// <summary>Removes the values that styles set (before styles are applied again).</summary>
        internal void ClearStyleValues()
        {
            foreach (var kv in _slots.Where(kv => kv.Value.IsSet && kv.Value.Specificity == 1).ToList())
                ClearValue(kv.Key);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null) throw new ArgumentNullException(nameof(targetProperty));
            if (binding == null) throw new ArgumentNullException(nameof(binding));
            var s = GetSlot(targetProperty, true);
            s.Binding?.Unapply();
            s.Binding = new BindingExpression(binding, this, targetProperty);
            if (targetProperty == BindingContextProperty)
            {
                _inheritedContext = null;
                s.ManuallySet = false;
            }
            ApplyBinding(targetProperty, s);
        }

        public void RemoveBinding(BindableProperty property)
        {
            var s = GetSlot(property, false);
            if (s?.Binding == null)
                return;
            s.Binding.Unapply();
            s.Binding = null;
        }

        /// <summary>The binding set on a property, or null.</summary>
        public BindingBase GetBinding(BindableProperty property) => GetSlot(property, false)?.Binding?.Binding;

        void ApplyBinding(BindableProperty property, Slot s)
        {
            s.Applying = true;
            try { s.Binding.Apply(property == BindingContextProperty ? _bindingContextSource : BindingContext); }
            finally { s.Applying = false; }
        }

        internal void ApplyBindings(bool skipBindingContext)
        {
            foreach (var kv in _slots.Where(kv => kv.Value.Binding != null).ToList())
                if (!(skipBindingContext && kv.Key == BindingContextProperty) && kv.Value.Binding != null)
                    ApplyBinding(kv.Key, kv.Value);
        }

        void OnBindingContextSet()
        {
            ApplyBindings(skipBindingContext: true);
            OnBindingContextChanged();
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            var s = bindable.GetSlot(BindingContextProperty, false);
            if (s != null && s.ManuallySet)
                return;
            if (s?.Binding != null)
            {
                if (ReferenceEquals(bindable._bindingContextSource, value))
                    return;
                bindable._bindingContextSource = value;
                bindable._inheritedContext = null;
                bindable.ApplyBinding(BindingContextProperty, s);
                return;
            }
            if (ReferenceEquals(bindable._inheritedContext, value) && (value != null || s == null || !s.IsSet))
                return;
            var old = bindable.BindingContext;
            bindable.OnPropertyChanging(nameof(BindingContext));
            bindable._inheritedContext = value;
            if (s != null) { s.IsSet = false; s.Specificity = 0; }
            if (!ReferenceEquals(old, value))
            {
                bindable.OnPropertyChanged(nameof(BindingContext));
                bindable.OnBindingContextSet();
            }
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
            => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        protected void UnapplyBindings()
        {
            foreach (var s in _slots.Values)
                s.Binding?.Unapply();
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
    }
}
