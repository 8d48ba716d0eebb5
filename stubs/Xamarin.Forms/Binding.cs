// Stand-in for Xamarin.Forms (not served here): Binding / BindingBase and the binding expression — Path with dots and
// indexers, Converter, ConverterParameter, StringFormat, Source, TargetNullValue/FallbackValue, modes, value conversion,
// INotifyPropertyChanged at every level of the path (changes from other threads are applied on the UI thread).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public abstract class BindingBase
    {
        protected BindingBase() { }

        /// <summary>
        /// In this stub, Mode, StringFormat, TargetNullValue and FallbackValue can be changed while
        /// the binding is applied; Xamarin.Forms throws InvalidOperationException then.
        /// </summary>
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        internal virtual object GetSourceValue(object value, Type targetPropertyType)
        {
            if (value == null && TargetNullValue != null)
                return TargetNullValue;
            if (StringFormat != null)
                return string.Format(StringFormat, value);
            return value;
        }

        internal virtual object GetTargetValue(object value, Type sourcePropertyType) => value;
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            // Unlike Xamarin.Forms, which throws for a null or whitespace path, this stub accepts
            // it; such a path binds to the source itself, like ".".
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }

        internal override object GetSourceValue(object value, Type targetPropertyType)
        {
            if (Converter != null)
                value = Converter.Convert(value, targetPropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            return base.GetSourceValue(value, targetPropertyType);
        }

        internal override object GetTargetValue(object value, Type sourcePropertyType)
            => Converter != null ? Converter.ConvertBack(value, sourcePropertyType, ConverterParameter, CultureInfo.CurrentUICulture) : value;
    }

    /// <summary>One binding applied to one target property.</summary>
    internal sealed class BindingExpression
    {
        sealed class Part
        {
            public string Name;        // property name, or null for self
            public object[] Index;     // indexer arguments (strings; converted when resolved)
            public string IndexText;
        }

        readonly BindableObject _target;
        readonly BindableProperty _property;
        readonly List<Part> _parts = new List<Part>();
        readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _subscriptions = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object _context;
        bool _applied;

        public BindingExpression(BindingBase binding, BindableObject target, BindableProperty property)
        {
            Binding = binding;
            _target = target;
            _property = property;
            var path = (binding as Binding)?.Path?.Trim() ?? "";
            foreach (var raw in Split(path))
            {
                var p = raw.Trim();
                if (p.Length == 0 || p == ".")
                    continue;
                var lb = p.IndexOf('[');
                if (lb < 0)
                {
                    _parts.Add(new Part { Name = p });
                    continue;
                }
                if (lb > 0)
                    _parts.Add(new Part { Name = p.Substring(0, lb).Trim() });
                var rb = p.IndexOf(']', lb);
                if (rb < 0) throw new FormatException("Indexer did not contain closing bracket: " + path);
                var arg = p.Substring(lb + 1, rb - lb - 1).Trim();
                _parts.Add(new Part { Index = new object[] { arg }, IndexText = arg });
            }
        }

        static IEnumerable<string> Split(string path)
        {
            int depth = 0, start = 0;
            for (var i = 0; i < path.Length; i++)
            {
                if (path[i] == '[') depth++;
                else if (path[i] == ']') depth--;
                else if (path[i] == '.' && depth == 0)
                {
                    yield return path.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return path.Substring(start);
        }

        public BindingBase Binding { get; }

        public BindingMode RealizedMode => Binding.Mode == BindingMode.Default ? _property.DefaultBindingMode : Binding.Mode;

        object SourceOf(object context) => (Binding as Binding)?.Source ?? context;

        public void Apply(object context)
        {
            _context = context;
            _applied = true;
            ApplyCore(fromTarget: RealizedMode == BindingMode.OneWayToSource);
        }

        public void ApplyFromTarget()
        {
            var mode = RealizedMode;
            if (_applied && (mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource))
                ApplyCore(fromTarget: true);
        }

        public void Unapply()
        {
            Unsubscribe();
            _applied = false;
        }

        void Unsubscribe()
        {
            foreach (var (src, h) in _subscriptions)
                src.PropertyChanged -= h;
            _subscriptions.Clear();
        }

        void ApplyCore(bool fromTarget)
        {
            var mode = RealizedMode;
            Unsubscribe();
            object current = SourceOf(_context);
            var subscribe = mode == BindingMode.OneWay || mode == BindingMode.TwoWay;
            var resolved = true;
            // walk to the object that owns the last part
            for (var i = 0; i < _parts.Count - 1 && resolved; i++)
            {
                if (current == null) { resolved = false; break; }
                if (subscribe) Subscribe(current, _parts[i]);
                if (!TryGet(current, _parts[i], out current)) resolved = false;
            }
            if (resolved && current != null && _parts.Count > 0 && subscribe)
                Subscribe(current, _parts[_parts.Count - 1]);

            if (!fromTarget)
            {
                object value;
                if (_parts.Count == 0 && resolved)
                    value = Binding.GetSourceValue(current, _property.ReturnType);
                else if (resolved && current != null && TryGet(current, _parts[_parts.Count - 1], out var v))
                    value = Binding.GetSourceValue(v, _property.ReturnType);
                else
                    value = Binding.FallbackValue ?? DefaultOf();
                if (!TryConvert(ref value, _property.ReturnType, toTarget: true))
                {
                    Console.Error.WriteLine($"[binding] '{value}' can't be converted to {_property.ReturnType.Name} for {_target.GetType().Name}.{_property.PropertyName}");
                    return;
                }
                _target.SetValueFromBinding(_property, value);
            }
            else if (resolved && current != null && _parts.Count > 0)
            {
                var last = _parts[_parts.Count - 1];
                var setterType = SetterType(current, last);
                if (setterType == null)
                    return;
                var value = Binding.GetTargetValue(_target.GetValue(_property), setterType);
                if (!TryConvert(ref value, setterType, toTarget: false))
                    return;
                TrySet(current, last, value);
            }
        }

        object DefaultOf() => _property.DefaultValueCreator != null ? _property.DefaultValueCreator(_target) : _property.DefaultValue;

        void Subscribe(object source, Part part)
        {
            if (!(source is INotifyPropertyChanged inpc))
                return;
            PropertyChangedEventHandler h = (s, e) =>
            {
                var n = e.PropertyName;
                var hit = string.IsNullOrEmpty(n) || (part.Name != null ? n == part.Name : (n == "Item[]" || n == "Item[" + part.IndexText + "]" || n == "Item"));
                if (!hit) return;
                if (Device.IsInvokeRequired) Device.BeginInvokeOnMainThread(Reapply);
                else Reapply();
            };
            inpc.PropertyChanged += h;
            _subscriptions.Add((inpc, h));
        }

        void Reapply()
        {
            if (_applied)
                ApplyCore(fromTarget: false);
        }

        static PropertyInfo FindProperty(Type t, string name)
        {
            for (var type = t; type != null; type = type.BaseType)
            {
                var p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return t.IsInterface ? t.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null) : null;
        }

        static PropertyInfo FindIndexer(Type t, string arg, out object key)
        {
            key = arg;
            var indexers = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 1).ToList();
            foreach (var p in indexers.OrderBy(p => p.GetIndexParameters()[0].ParameterType == typeof(string) ? 1 : 0))
            {
                var pt = p.GetIndexParameters()[0].ParameterType;
                if (pt == typeof(string) || pt == typeof(object)) { key = arg; return p; }
                try { key = System.Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture); return p; }
                catch (Exception) { }
            }
            return null;
        }

        static bool TryGet(object obj, Part part, out object value)
        {
            value = null;
            try
            {
                if (part.Name != null)
                {
                    var p = FindProperty(obj.GetType(), part.Name);
                    if (p == null || !p.CanRead)
                    {
                        Console.Error.WriteLine($"[binding] '{part.Name}' property not found on '{obj}'");
                        return false;
                    }
                    value = p.GetValue(obj);
                    return true;
                }
                if (obj is Array arr && int.TryParse(part.IndexText, out var ai))
                {
                    if (ai < 0 || ai >= arr.Length) return false;
                    value = arr.GetValue(ai);
                    return true;
                }
                var ix = FindIndexer(obj.GetType(), part.IndexText, out var key);
                if (ix == null) return false;
                if (obj is IList list && key is int li && (li < 0 || li >= list.Count)) return false;
                if (obj is IDictionary dict && !dict.Contains(key)) return false;
                value = ix.GetValue(obj, new[] { key });
                return true;
            }
            catch (TargetInvocationException) { return false; }
            catch (KeyNotFoundException) { return false; }
            catch (ArgumentOutOfRangeException) { return false; }
        }

        static Type SetterType(object obj, Part part)
        {
            if (part.Name != null)
            {
                var p = FindProperty(obj.GetType(), part.Name);
                return p != null && p.CanWrite && p.SetMethod.IsPublic ? p.PropertyType : null;
            }
            if (obj is Array arr) return arr.GetType().GetElementType();
            var ix = FindIndexer(obj.GetType(), part.IndexText, out _);
            return ix != null && ix.CanWrite ? ix.PropertyType : null;
        }

        static void TrySet(object obj, Part part, object value)
        {
            if (part.Name != null)
            {
                FindProperty(obj.GetType(), part.Name).SetValue(obj, value);
                return;
            }
            if (obj is Array arr) { arr.SetValue(value, int.Parse(part.IndexText)); return; }
            var ix = FindIndexer(obj.GetType(), part.IndexText, out var key);
            ix.SetValue(obj, value, new[] { key });
        }

        static readonly Type[] DecimalTypes = { typeof(float), typeof(decimal), typeof(double) };

        bool TryConvert(ref object value, Type convertTo, bool toTarget)
        {
            if (value == null)
                return !convertTo.IsValueType || Nullable.GetUnderlyingType(convertTo) != null;
            try
            {
                if ((toTarget && _property.TryConvert(ref value)) || (!toTarget && convertTo.IsInstanceOfType(value)))
                    return true;
            }
            catch (Exception) { return false; }
            var original = value;
            try
            {
                var type = Nullable.GetUnderlyingType(convertTo) ?? convertTo;
                var str = value as string ?? "";
                if ((str.EndsWith(".") || str == "-0") && DecimalTypes.Contains(type))
                    return false;
                var cast = BindableProperty.ImplicitOperator(type, value.GetType(), type) ?? BindableProperty.ImplicitOperator(value.GetType(), value.GetType(), type);
                if (cast != null)
                    value = cast.Invoke(null, new[] { value });
                else if (type == typeof(string))
                    value = value.ToString();
                else if (type.IsEnum && value is string es)
                    value = Enum.Parse(type, es, true);
                else if (type == typeof(Color) && value is string hex) // Color's type converter applies to binding values
                    value = Color.FromHex(hex);
                else
                    value = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                value = original;
                return false;
            }
        }
    }
}
