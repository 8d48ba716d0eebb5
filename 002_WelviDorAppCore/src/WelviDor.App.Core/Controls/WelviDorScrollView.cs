/*
 * A ScrollView that runs LoadMore whenever a scroll comes within one unit of the end, unless
 * IsLoading is true. The position is measured on X when Orientation is Horizontal and on Y
 * otherwise.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 滚动到底 (横向时到最右) 且不在加载中时执行 LoadMore
    /// </summary>
    public class WelviDorScrollView : ScrollView
    {
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(WelviDorScrollView), false);

        public static readonly BindableProperty LoadMoreProperty = BindableProperty.Create(nameof(LoadMore), typeof(ICommand), typeof(WelviDorScrollView), null);

        public WelviDorScrollView()
        {
            Scrolled += OnScrolled;
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public ICommand LoadMore
        {
            get => (ICommand)GetValue(LoadMoreProperty);
            set => SetValue(LoadMoreProperty, value);
        }

        void OnScrolled(object sender, ScrolledEventArgs e)
        {
            var horizontal = Orientation == ScrollOrientation.Horizontal;
            var position = horizontal ? e.ScrollX : e.ScrollY;
            // The end is the content extent minus the visible extent. For example, content height
            // 1000 and view height 600 give 400, so any ScrollY of 399 or more runs the command.
            var end = horizontal ? ContentSize.Width - Math.Max(Width, 0) : ContentSize.Height - Math.Max(Height, 0);
            // Every scroll event at the bottom would run the command again, so the bound view
            // model must set IsLoading while it fetches.
            if (position < end - 1 || IsLoading)
                return;
            var command = LoadMore;
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }
    }
}
