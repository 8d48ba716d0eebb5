/*
 * Title bar showing text passed at construction, set after InitializeComponent creates labTitle.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SharedTitleView : ContentView
	{
		public SharedTitleView(string title)
		{
			InitializeComponent();
			labTitle.Text = title;
		}
	}
}
