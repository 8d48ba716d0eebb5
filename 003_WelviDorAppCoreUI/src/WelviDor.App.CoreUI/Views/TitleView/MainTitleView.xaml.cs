/*
 * Title bar whose message and right images each run a caller-given command on tap.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainTitleView : ContentView
	{
		public MainTitleView(ICommand messageCommand ,ICommand rrightImgCommand)
		{
			// Must precede the tap wiring below, since it creates img_Message and nav_right_Img.
			InitializeComponent();
			img_Message.GestureRecognizers.Add(new TapGestureRecognizer { Command = messageCommand });
			nav_right_Img.GestureRecognizers.Add(new TapGestureRecognizer { Command = rrightImgCommand });
		}
	}
}
