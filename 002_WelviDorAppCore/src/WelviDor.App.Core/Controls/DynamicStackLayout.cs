/*
 * A StackLayout whose Children are filled by an ItemsBinder. Setting ItemsSource rebinds the
 * binder to the new collection, and changing ItemTemplate rebuilds every child from the current
 * source.
 */
using System.Collections;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 子项由 ItemTemplate 按 ItemsSource 逐项生成的 StackLayout (跟随集合增删)
    /// </summary>
    public class DynamicStackLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DynamicStackLayout), null,
            propertyChanged: (b, o, n) => ((DynamicStackLayout)b).binder.SetSource((IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DynamicStackLayout), null,
            propertyChanged: (b, o, n) => ((DynamicStackLayout)b).binder.Reset());

        readonly ItemsBinder binder;

        public DynamicStackLayout()
        {
            // The template is passed as a lambda, so each new view uses the ItemTemplate in effect
            // at that moment. No click command or prepare hook is given.
            binder = new ItemsBinder(Children, () => ItemTemplate);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }
    }
}
