/*
 * A StackLayout whose children an ItemsBinder builds from ItemsSource and ItemTemplate, with taps
 * going to ItemClick. Every child gets a WidthRequest sized so that Column of them fit across the
 * screen. The binder's prepare hook sets each width as the view is created. The widths are set
 * again on all children when Column, ToScreenSpacing or Spacing changes.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 按 ItemsSource/ItemTemplate 生成子项的栅格式布局: 每行 Column 项,
    /// 项宽 = (屏宽 - ToScreenSpacing - Spacing * (Column - 1)) / Column; 点击子项以该项执行 ItemClick
    /// </summary>
    public class WrapLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(WrapLayout), null,
            propertyChanged: (b, o, n) => ((WrapLayout)b).binder.SetSource((IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(WrapLayout), null,
            propertyChanged: (b, o, n) => ((WrapLayout)b).binder.Reset());

        public static readonly BindableProperty ItemClickProperty = BindableProperty.Create(nameof(ItemClick), typeof(ICommand), typeof(WrapLayout), null);

        public static readonly BindableProperty ColumnProperty = BindableProperty.Create(nameof(Column), typeof(int), typeof(WrapLayout), 1,
            propertyChanged: (b, o, n) => ((WrapLayout)b).UpdateWidths());

        public static readonly BindableProperty ToScreenSpacingProperty = BindableProperty.Create(nameof(ToScreenSpacing), typeof(double), typeof(WrapLayout), 0d,
            propertyChanged: (b, o, n) => ((WrapLayout)b).UpdateWidths());

        readonly ItemsBinder binder;

        public WrapLayout()
        {
            // SetWidth is the prepare hook, so each new view is sized before it is added to
            // Children.
            binder = new ItemsBinder(Children, () => ItemTemplate, () => ItemClick, SetWidth);
            // Spacing comes from StackLayout with no callback here, so its changes are caught
            // through PropertyChanged.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == SpacingProperty.PropertyName)
                    UpdateWidths();
            };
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

        public int Column
        {
            get => (int)GetValue(ColumnProperty);
            set => SetValue(ColumnProperty, value);
        }

        public double ToScreenSpacing
        {
            get => (double)GetValue(ToScreenSpacingProperty);
            set => SetValue(ToScreenSpacingProperty, value);
        }

        /// <summary>
        /// 每项宽度 (设备无关单位); 屏宽未知时为 -1 (不限制)
        /// </summary>
        public double ItemWidth
        {
            get
            {
                var display = DeviceDisplay.MainDisplayInfo;
                // Before the display is known its width may be 0. Returning -1 then leaves
                // WidthRequest unset, so the view keeps its own size.
                if (display.Width <= 0)
                    return -1;
                // Converts pixels to device-independent units; for example, 1080 px at density 3
                // gives 360.
                var screenWidth = display.Width / (display.Density > 0 ? display.Density : 1);
                var columns = Math.Max(Column, 1);
                // With width 360, ToScreenSpacing 20, Spacing 10 and Column 3, the result is (360
                // - 20 - 20) / 3 ≈ 106.7. A Column below 1 counts as 1, and a negative width
                // becomes 0.
                return Math.Max((screenWidth - ToScreenSpacing - Spacing * (columns - 1)) / columns, 0);
            }
        }

        void SetWidth(View view)
        {
            view.WidthRequest = ItemWidth;
        }

        void UpdateWidths()
        {
            foreach (var child in Children)
                SetWidth(child);
        }
    }
}
