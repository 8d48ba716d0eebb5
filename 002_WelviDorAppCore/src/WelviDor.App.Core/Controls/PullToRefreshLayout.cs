/*
 * A ContentView that holds pull-to-refresh settings as bindable properties. Refresh() is the entry
 * point for a pull. It runs RefreshCommand only when pulling is enabled, no refresh is in
 * progress, and the command exists and can execute. Because IsRefreshing binds two-way by default,
 * the bound busy flag and the control's refreshing state stay in step.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 下拉刷新容器: 下拉 (Refresh()) 时, 若允许且不在刷新中, 执行 RefreshCommand; IsRefreshing 由绑定 (IsBusy) 反映刷新状态
    /// </summary>
    public class PullToRefreshLayout : ContentView
    {
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(PullToRefreshLayout), true);

        /// <summary>
        /// Two-way by default, so a value the control sets flows back to the bound source without
        /// the binding saying so.
        /// </summary>
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(PullToRefreshLayout), false, BindingMode.TwoWay);

        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(PullToRefreshLayout), null);

        public static readonly BindableProperty RefreshColorProperty = BindableProperty.Create(nameof(RefreshColor), typeof(Color), typeof(PullToRefreshLayout), Color.Default);

        public bool IsPullToRefreshEnabled
        {
            get => (bool)GetValue(IsPullToRefreshEnabledProperty);
            set => SetValue(IsPullToRefreshEnabledProperty, value);
        }

        public bool IsRefreshing
        {
            get => (bool)GetValue(IsRefreshingProperty);
            set => SetValue(IsRefreshingProperty, value);
        }

        public ICommand RefreshCommand
        {
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        public Color RefreshColor
        {
            get => (Color)GetValue(RefreshColorProperty);
            set => SetValue(RefreshColorProperty, value);
        }

        /// <summary>
        /// 用户下拉: 返回是否执行了刷新命令
        /// </summary>
        public bool Refresh()
        {
            var command = RefreshCommand;
            // Checking IsRefreshing stops a second pull from running the command again before the
            // first one finishes. CanExecute gets the same null parameter that Execute receives.
            if (!IsPullToRefreshEnabled || IsRefreshing || command == null || !command.CanExecute(null))
                return false;
            command.Execute(null);
            return true;
        }
    }
}
