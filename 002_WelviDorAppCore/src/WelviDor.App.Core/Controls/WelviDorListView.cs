/*
 * A ListView that sends each row tap to the ItemClick command, with the tapped item as the
 * parameter, after checking CanExecute with that item.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 点击一行时以该行的项执行 ItemClick
    /// </summary>
    public class WelviDorListView : ListView
    {
        public static readonly BindableProperty ItemClickProperty = BindableProperty.Create(nameof(ItemClick), typeof(ICommand), typeof(WelviDorListView), null);

        public WelviDorListView()
        {
            // The handler is on the control itself, so the subscription lasts as long as the
            // control does.
            ItemTapped += OnItemTapped;
        }

        public ICommand ItemClick
        {
            get => (ICommand)GetValue(ItemClickProperty);
            set => SetValue(ItemClickProperty, value);
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var command = ItemClick;
            if (command != null && command.CanExecute(e.Item))
                command.Execute(e.Item);
        }
    }
}
