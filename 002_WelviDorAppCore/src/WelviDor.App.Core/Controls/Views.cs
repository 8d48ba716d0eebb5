/*
 * Small controls that mostly carry no logic: two empty subclasses that exist as distinct types, an
 * image that swaps between two file names on Checked, an image with a CornerRadius property, and a
 * WebView wrapper that shows an HTML string.
 */
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 首页底部导航条 (TabbedPage)
    /// </summary>
    public class BottomBarPage : TabbedPage
    {
    }

    /// <summary>
    /// 无下划线输入框
    /// </summary>
    public class EmptyEntry : Entry
    {
    }

    /// <summary>
    /// 勾选图片: Checked 决定显示选中/未选中图
    /// </summary>
    public class CheckBoxImg : Image
    {
        public const string CheckedImage = "checkbox_checked.png";
        public const string UncheckedImage = "checkbox_unchecked.png";

        /// <summary>
        /// The callback runs only when Checked changes, so the constructor has to set the first,
        /// unchecked image itself.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CheckBoxImg), false,
            propertyChanged: (b, o, n) => ((CheckBoxImg)b).Source = (bool)n ? CheckedImage : UncheckedImage);

        public CheckBoxImg()
        {
            Source = UncheckedImage;
        }

        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set => SetValue(CheckedProperty, value);
        }
    }

    /// <summary>
    /// 圆角图片 (CornerRadius 供平台渲染)
    /// </summary>
    public class CircleImage : Image
    {
        /// <summary>
        /// Nothing in this class reads the value; it is only stored as a bindable property.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CircleImage), 0d);

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }

    /// <summary>
    /// 显示一段 html (HtmlSource) 的 WebView 容器
    /// </summary>
    public class WebContentView : ContentView
    {
        /// <summary>
        /// A null HtmlSource loads an empty page instead of keeping the previous HTML.
        /// </summary>
        public static readonly BindableProperty HtmlSourceProperty = BindableProperty.Create(nameof(HtmlSource), typeof(string), typeof(WebContentView), null,
            propertyChanged: (b, o, n) => ((WebContentView)b).webView.Source = new HtmlWebViewSource { Html = (string)n ?? string.Empty });

        readonly WebView webView = new WebView();

        public WebContentView()
        {
            // The WebView is created once and kept; each HtmlSource change gives it a new source
            // object.
            Content = webView;
        }

        public string HtmlSource
        {
            get => (string)GetValue(HtmlSourceProperty);
            set => SetValue(HtmlSourceProperty, value);
        }
    }
}
