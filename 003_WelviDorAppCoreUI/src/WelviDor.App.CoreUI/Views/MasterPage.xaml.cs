/*
 * Shows a menu page whose list is filled with four fixed labels; picking a row clears the
 * selection at once, and tapping an item that is not null shows a fixed alert.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;

namespace WelviDor.App.CoreUI.Views
{
    public partial class MasterPage : ContentPage
    {
        public ObservableCollection<string> Items { get; set; }
        public MasterPage ()
        {
            InitializeComponent ();

            Items = new ObservableCollection<string> {
                "我的消息",
                "团队管理",
                "我的订单",
                "个人中心"
            };

            MyListView.ItemsSource = Items;
            // Resetting SelectedItem to null leaves no row highlighted, so the same row can be
            // picked again.
            MyListView.ItemSelected += (sender, e) => {
                ((ListView)sender).SelectedItem = null;
            };
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            await DisplayAlert("Item Tapped", "An item was tapped.", "OK");
        }
        public void ToggleClicked (object sender, EventArgs e)
        {
        }
    }
}
