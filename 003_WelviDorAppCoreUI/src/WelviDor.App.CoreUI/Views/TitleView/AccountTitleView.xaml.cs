/*
 * Code-behind for a title bar view whose two images run commands supplied by the caller when
 * tapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountTitleView : ContentView
	{
		public AccountTitleView(System.Windows.Input.ICommand messageCommand, System.Windows.Input.ICommand rrightImgCommand)
		{
			// Must run before the tap recognizers are attached, because it creates img_Message and
			// img_RrightImg from the XAML.
			InitializeComponent ();
			img_Message.GestureRecognizers.Add(new TapGestureRecognizer { Command = messageCommand });
			img_RrightImg.GestureRecognizers.Add(new TapGestureRecognizer { Command = rrightImgCommand });
		}
	}
}
