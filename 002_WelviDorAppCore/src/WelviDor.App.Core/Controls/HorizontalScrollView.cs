/*
 * A ScrollView that, once ItemsSource is set, replaces its Content with a horizontal StackLayout.
 * An ItemsBinder builds that row's children from the items, and taps go to ItemClick. Until
 * ItemsSource changes, any Content assigned directly stays shown. Changing ItemTemplate rebuilds
 * the row.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 横向滚动条: 有 ItemsSource 时内容为一行由 ItemTemplate 生成的子项 (点击以该项执行 ItemClick);
    /// 没有时就显示直接写入的 Content
    /// </summary>
    public class HorizontalScrollView : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalScrollView), null,
            propertyChanged: (b, o, n) => ((HorizontalScrollView)b).OnItemsSourceChanged((IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(HorizontalScrollView), null,
            propertyChanged: (b, o, n) => ((HorizontalScrollView)b).binder.Reset());

        public static readonly BindableProperty ItemClickProperty = BindableProperty.Create(nameof(ItemClick), typeof(ICommand), typeof(HorizontalScrollView), null);

        /// <summary>
        /// Created for each instance, but OnItemsSourceChanged is the only place that attaches it
        /// as Content.
        /// </summary>
        readonly StackLayout itemsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly ItemsBinder binder;

        public HorizontalScrollView()
        {
            // ItemClick is passed as a getter and read at tap time, so a new command also applies
            // to views that already exist.
            binder = new ItemsBinder(itemsLayout.Children, () => ItemTemplate, () => ItemClick);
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

        public ICommand ItemClick
        {
            get => (ICommand)GetValue(ItemClickProperty);
            set => SetValue(ItemClickProperty, value);
        }

        void OnItemsSourceChanged(IEnumerable items)
        {
            // Swaps the row in before rebinding, and only when it is not already the content, so
            // repeated source changes reuse the same row. Setting ItemsSource back to null leaves
            // the empty row in place.
            if (Content != itemsLayout)
                Content = itemsLayout;
            binder.SetSource(items);
        }
    }
}
