// Stand-in for Xamarin.Forms (not served here): the element tree — Element (Parent, LogicalChildren, BindingContext
// flowing down), VisualElement/View, ResourceDictionary, Style/Setter (explicit, implicit, class styles, style sheets
// through IStyle), DataTemplate, cells, gesture recognizers, menu/toolbar items and the attributes the code uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) => Name = name;
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) => Implementor = implementorType;
        internal Type Implementor { get; }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element) => Element = element;
        public Element Element { get; }
    }

    public abstract class Element : BindableObject
    {
        Element _parent;
        readonly List<Element> _logical = new List<Element>();

        public static readonly BindableProperty AutomationIdProperty = BindableProperty.Create(nameof(AutomationId), typeof(string), typeof(Element), null);
        public static readonly BindableProperty ClassIdProperty = BindableProperty.Create(nameof(ClassId), typeof(string), typeof(Element), null);

        /// <summary>
        /// AutomationId takes any number of sets in this stub, unlike Xamarin.Forms, which throws
        /// InvalidOperationException when AutomationId is set a second time.
        /// </summary>
        public string AutomationId { get => (string)GetValue(AutomationIdProperty); set => SetValue(AutomationIdProperty, value); }
        public string ClassId { get => (string)GetValue(ClassIdProperty); set => SetValue(ClassIdProperty, value); }
        public string StyleId { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        public event EventHandler<ElementEventArgs> ChildAdded;
        public event EventHandler<ElementEventArgs> ChildRemoved;

        public Element Parent
        {
            get => _parent;
            set
            {
                if (ReferenceEquals(_parent, value))
                    return;
                OnPropertyChanging();
                _parent = value;
                if (value != null)
                    SetInheritedBindingContext(this, value.BindingContext);
                OnParentSet();
                StyleResolver.ResolveSubtree(this);
                OnPropertyChanged();
            }
        }

        protected virtual void OnParentSet() { }

        /// <summary>The children of this element in the tree (content, layout children, pages of a NavigationPage/TabbedPage,
        /// realized list cells, the TitleView and toolbar items of a page ...). The host walks the screen with it.</summary>
        public IReadOnlyList<Element> LogicalChildren => _logical;

        protected void AddLogicalChild(Element child) => InsertLogicalChild(_logical.Count, child);

        protected void InsertLogicalChild(int index, Element child)
        {
            if (child == null || _logical.Contains(child))
                return;
            _logical.Insert(Math.Min(index, _logical.Count), child);
            child.Parent = this;
            OnChildAdded(child);
        }

        protected void RemoveLogicalChild(Element child)
        {
            if (child == null || !_logical.Remove(child))
                return;
            if (ReferenceEquals(child.Parent, this))
                child.Parent = null;
            OnChildRemoved(child);
        }

        protected virtual void OnChildAdded(Element child) => ChildAdded?.Invoke(this, new ElementEventArgs(child));

        protected virtual void OnChildRemoved(Element child) => ChildRemoved?.Invoke(this, new ElementEventArgs(child));

        protected override void OnBindingContextChanged()
        {
            foreach (var child in _logical.ToList())
                SetInheritedBindingContext(child, BindingContext);
            base.OnBindingContextChanged();
        }

        /// <summary>Looks a resource up in this element's Resources, its parents', then the application's.</summary>
        public bool TryGetResource(string key, out object value)
        {
            for (var e = this; e != null; e = e.Parent)
            {
                var rd = (e as VisualElement)?.ResourcesOrNull ?? (e as Application)?.ResourcesOrNull;
                if (rd != null && rd.TryGetValue(key, out value))
                    return true;
            }
            var app = Application.Current?.ResourcesOrNull;
            if (app != null && app.TryGetValue(key, out value))
                return true;
            value = null;
            return false;
        }
    }

    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), null,
            propertyChanged: (b, o, n) => StyleResolver.Resolve((NavigableElement)b));

        IList<string> _styleClass;

        public INavigation Navigation => new NavigationImpl(this);

        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }

        /// <summary>CSS/style classes (StyleClass="a b" in XAML).</summary>
        public IList<string> StyleClass
        {
            get => _styleClass ?? (_styleClass = new List<string>());
            set
            {
                _styleClass = value;
                OnPropertyChanged();
                StyleResolver.Resolve(this);
            }
        }

        internal bool HasStyleClass => _styleClass != null && _styleClass.Count > 0;
        internal bool Styled;
    }

    public class VisualElement : NavigableElement
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsTabStopProperty = BindableProperty.Create(nameof(IsTabStop), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);

        ResourceDictionary _resources;
        Rectangle _bounds = new Rectangle(0, 0, -1, -1);

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public bool IsTabStop { get => (bool)GetValue(IsTabStopProperty); set => SetValue(IsTabStopProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty); set => SetValue(MinimumWidthRequestProperty, value); }
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }

        /// <summary>Position and size; -1 until something lays the element out (nothing is drawn here).</summary>
        public Rectangle Bounds => _bounds;
        public double X => _bounds.X;
        public double Y => _bounds.Y;
        public double Width => _bounds.Width;
        public double Height => _bounds.Height;

        public event EventHandler SizeChanged;

        public void Layout(Rectangle bounds)
        {
            if (_bounds == bounds)
                return;
            var sizeChanged = _bounds.Width != bounds.Width || _bounds.Height != bounds.Height;
            _bounds = bounds;
            OnPropertyChanged(nameof(X));
            OnPropertyChanged(nameof(Y));
            OnPropertyChanged(nameof(Width));
            OnPropertyChanged(nameof(Height));
            if (sizeChanged)
            {
                OnSizeAllocated(bounds.Width, bounds.Height);
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSizeAllocated(double width, double height) { }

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
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        readonly ObservableCollection<IGestureRecognizer> _gestures = new ObservableCollection<IGestureRecognizer>();

        protected internal View()
        {
            _gestures.CollectionChanged += (s, e) =>
            {
                foreach (var g in e.NewItems?.OfType<Element>() ?? Enumerable.Empty<Element>())
                    g.Parent = this;
                foreach (var g in e.OldItems?.OfType<Element>() ?? Enumerable.Empty<Element>())
                    g.Parent = null;
            };
        }

        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers => _gestures;

        protected override void OnBindingContextChanged()
        {
            foreach (var g in _gestures.OfType<BindableObject>())
                SetInheritedBindingContext(g, BindingContext);
            base.OnBindingContextChanged();
        }
    }

    public interface IStyle
    {
        Type TargetType { get; }
        void Apply(BindableObject bindable);
        void UnApply(BindableObject bindable);
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style : IStyle
    {
        public const string StyleClassPrefix = "Xamarin.Forms.StyleClass.";

        public Style(Type targetType) => TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));

        public Type TargetType { get; }
        public Style BasedOn { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public string Class { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        public void Apply(BindableObject bindable)
        {
            BasedOn?.Apply(bindable);
            foreach (var s in Setters)
                s.Apply(bindable);
        }

        /// <summary>
        /// Does nothing in this stub, so values and bindings a style has set stay on the element.
        /// In Xamarin.Forms, UnApply removes what the style's setters applied.
        /// </summary>
        public void UnApply(BindableObject bindable) { }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        internal void Apply(BindableObject target)
        {
            if (Value is BindingBase binding)
                target.SetBinding(Property, binding);
            else
                target.SetValueFromStyle(Property, Value);
        }
    }

    /// <summary>Applies style sheets (IStyle in ResourceDictionary.StyleSheets: Apply(element) is called for each
    /// element in scope, one element per call) and styles found in Resources up the tree (and the application's), the element's
    /// class styles and its explicit Style, in that order (the later wins). Local and bound values always win.</summary>
    static class StyleResolver
    {
        internal static void ResolveSubtree(Element root)
        {
            if (root is NavigableElement ne)
                Resolve(ne);
            foreach (var c in root.LogicalChildren.ToList())
                ResolveSubtree(c);
        }

        internal static void Resolve(NavigableElement element)
        {
            var dictionaries = new List<ResourceDictionary>();
            Element top = element;
            for (Element e = element; e != null; e = e.Parent)
            {
                top = e;
                var rd = (e as VisualElement)?.ResourcesOrNull ?? (e as Application)?.ResourcesOrNull;
                if (rd != null) dictionaries.Add(rd);
            }
            if (!(top is Application) && Application.Current?.ResourcesOrNull is ResourceDictionary appRd && !dictionaries.Contains(appRd))
                dictionaries.Add(appRd);
            dictionaries.Reverse(); // outermost first

            var styles = new List<IStyle>();
            foreach (var rd in dictionaries)
                styles.AddRange(rd.AllStyleSheets());
            Style implicitStyle = null;
            for (var i = dictionaries.Count - 1; i >= 0 && implicitStyle == null; i--)
            {
                for (var t = element.GetType(); t != null && implicitStyle == null; t = t.BaseType)
                    if (dictionaries[i].TryGetValue(t.FullName, out var v) && v is Style st && (t == element.GetType() || st.ApplyToDerivedTypes))
                        implicitStyle = st;
            }
            if (implicitStyle != null) styles.Add(implicitStyle);
            if (element.HasStyleClass)
                foreach (var cls in element.StyleClass)
                    for (var i = dictionaries.Count - 1; i >= 0; i--)
                        if (dictionaries[i].TryGetValue(Style.StyleClassPrefix + cls, out var v) && v is Style st)
                        {
                            styles.Add(st);
                            break;
                        }
            if (element.Style != null) styles.Add(element.Style);

            if (styles.Count == 0 && !element.Styled)
                return;
            element.ClearStyleValues();
            element.Styled = styles.Count > 0;
            foreach (var s in styles)
                if (s.TargetType == null || s.TargetType.IsInstanceOfType(element))
                    s.Apply(element);
        }
    }

    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        readonly ObservableCollection<ResourceDictionary> _merged = new ObservableCollection<ResourceDictionary>();
        readonly ObservableCollection<IStyle> _sheets = new ObservableCollection<IStyle>();

        public ResourceDictionary()
        {
            _merged.CollectionChanged += (s, e) =>
            {
                foreach (var d in e.NewItems?.OfType<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>()) d.ValuesChanged += Relay;
                foreach (var d in e.OldItems?.OfType<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>()) d.ValuesChanged -= Relay;
                Relay(this, EventArgs.Empty);
            };
            _sheets.CollectionChanged += (s, e) => Relay(this, EventArgs.Empty);
        }

        void Relay(object sender, EventArgs e) => ValuesChanged?.Invoke(this, EventArgs.Empty);

        internal event EventHandler ValuesChanged;

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        /// <summary>Style sheets added with Add(IStyle) (&lt;StyleSheet/&gt; inside Resources).</summary>
        public IList<IStyle> StyleSheets => _sheets;

        internal IEnumerable<IStyle> AllStyleSheets() => _merged.SelectMany(m => m.AllStyleSheets()).Concat(_sheets);

        /// <summary>
        /// Here Source only stores the Uri and loads nothing from it. In Xamarin.Forms, a Source
        /// given in XAML loads that dictionary's resources.
        /// </summary>
        public Uri Source { get; set; }

        public void Add(string key, object value)
        {
            if (_inner.ContainsKey(key))
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            _inner.Add(key, value);
            Relay(this, EventArgs.Empty);
        }

        /// <summary>
        /// This stub writes through the indexer, so a second implicit style for the same TargetType
        /// silently replaces the first, where Xamarin.Forms throws ArgumentException for the
        /// duplicate key. A style with a Class is also stored here as a single Style that replaces
        /// any earlier one of that class. Xamarin.Forms instead collects all styles of one class
        /// into a list under that key.
        /// </summary>
        public void Add(Style style)
        {
            var key = string.IsNullOrEmpty(style.Class) ? style.TargetType.FullName : Style.StyleClassPrefix + style.Class;
            _inner[key] = style;
            Relay(this, EventArgs.Empty);
        }

        public void Add(ResourceDictionary mergedResourceDictionary) => _merged.Add(mergedResourceDictionary);

        public void Add(IStyle styleSheet)
        {
            if (styleSheet is Style st) Add(st);
            else _sheets.Add(styleSheet);
        }

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out var v))
                    return v;
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            set
            {
                _inner[index] = value;
                Relay(this, EventArgs.Empty);
            }
        }

        public bool TryGetValue(string key, out object value)
        {
            if (_inner.TryGetValue(key, out value))
                return true;
            foreach (var m in _merged.Reverse())
                if (m.TryGetValue(key, out value))
                    return true;
            return false;
        }

        public bool ContainsKey(string key) => _inner.ContainsKey(key);
        public bool Remove(string key) { var r = _inner.Remove(key); if (r) Relay(this, EventArgs.Empty); return r; }
        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        public int Count => _inner.Count;
        public void Clear() { _inner.Clear(); Relay(this, EventArgs.Empty); }
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly => false;
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ElementTemplate
    {
        internal ElementTemplate() { }

        internal ElementTemplate(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            LoadTemplate = () => Activator.CreateInstance(type);
        }

        internal ElementTemplate(Func<object> loadTemplate) => LoadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));

        /// <summary>Builds one instance of the template's content (the XAML step sets it for &lt;DataTemplate&gt;).</summary>
        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (LoadTemplate == null)
                throw new InvalidOperationException("LoadTemplate should not be null");
            return LoadTemplate();
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) : base(type) { }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }
    }

    public abstract class Cell : Element
    {
        public const int DefaultCellHeight = 40;
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);

        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Height { get; set; } = -1;

        public event EventHandler Tapped;

        protected internal virtual void OnTapped() => Tapped?.Invoke(this, EventArgs.Empty);
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View _view;

        public View View
        {
            get => _view;
            set
            {
                if (ReferenceEquals(_view, value))
                    return;
                OnPropertyChanging();
                RemoveLogicalChild(_view);
                _view = value;
                AddLogicalChild(value);
                OnPropertyChanged();
            }
        }
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty DetailColorProperty = BindableProperty.Create(nameof(DetailColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextCell), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color DetailColor { get => (Color)GetValue(DetailColorProperty); set => SetValue(DetailColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected internal override void OnTapped()
        {
            base.OnTapped();
            if (IsEnabled && Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }
    }

    public interface IGestureRecognizer : System.ComponentModel.INotifyPropertyChanged { }

    public class GestureRecognizer : Element, IGestureRecognizer { }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter) => Parameter = parameter;
        public object Parameter { get; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureRecognizer), 1);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public int NumberOfTapsRequired { get => (int)GetValue(NumberOfTapsRequiredProperty); set => SetValue(NumberOfTapsRequiredProperty, value); }

        public event EventHandler Tapped;

        /// <summary>What a finger tap on <paramref name="sender"/> does: the Command (if it can execute), then Tapped.</summary>
        public void SendTapped(View sender)
        {
            var cmd = Command;
            if (cmd != null && cmd.CanExecute(CommandParameter))
                cmd.Execute(CommandParameter);
            Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
        }
    }

    public class MenuItem : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuItem), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MenuItem), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }

        public event EventHandler Clicked;

        public void Activate()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ToolbarItem : MenuItem
    {
        public int Priority { get; set; }
    }

    /// <summary>An observable list whose items become logical children of an owner (Layout.Children, MultiPage.Children...).</summary>
    internal sealed class OwnedList<T> : ObservableCollection<T> where T : Element
    {
        readonly Action<int, T> _added;
        readonly Action<T> _removed;

        public OwnedList(Action<int, T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            _added(index, item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _removed(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _removed(old);
            _added(index, item);
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var i in items) _removed(i);
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    [Flags]
    public enum XamlCompilationOptions { Skip = 1 << 0, Compile = 1 << 1 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "") => FilePath = filePath;
        public string FilePath { get; }
    }
}
