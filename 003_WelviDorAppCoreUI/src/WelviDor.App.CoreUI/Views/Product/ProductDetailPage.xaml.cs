/*
 * Shows a product page whose scroll view holds a description section followed by a second section,
 * with one tab per section. Tapping a tab scrolls to its section. Scroll events only queue a
 * tab-highlight update, which a half-second timer runs and clears, so highlighting changes at most
 * once per tick.
 */
using Microcharts;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Prism.Navigation;
using WelviDor.App.Core;
using WelviDor.App.CoreUI.ViewModels;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ProductDetailPage : ContentPage, IDestructible {
		/// <summary>
		/// Queued highlight update; null means nothing is pending.
		/// </summary>
		ICommand  scrollEndCommand;
		bool isDestroyed;

		public ProductDetailPage ()
		{
			InitializeComponent ();
			scroll_content.Scrolled += Scroll_content_Scrolled;
			nav_desc.GestureRecognizers.Add (new TapGestureRecognizer {
				Command = new Command (() => scroll_content.ScrollToAsync (0, 0, true))
			});

			nav_pingjia.GestureRecognizers.Add (new TapGestureRecognizer {
				Command = new Command (() => scroll_content.ScrollToAsync (0, productDesc.Height, true))
			});

			Device.StartTimer (TimeSpan.FromSeconds (0.5f), () => {
				if (scrollEndCommand != null) {
					scrollEndCommand.Execute (null);
					scrollEndCommand = null;
				}
				// Returning false stops the timer, so it repeats until Destroy is called.
				return !isDestroyed;
			});
		}

		public void Destroy ()
		{
			isDestroyed = true;
		}

		void Scroll_content_Scrolled (object sender, ScrolledEventArgs e)
		{
			// Later scroll events before the tick are ignored, but the command reads ScrollY when
			// it runs, so it still uses the latest position.
			if (scrollEndCommand == null) {
				scrollEndCommand = new Command (() => {
					// The 200 margin switches tabs early: with a description 800 high, ScrollY 600
					// already selects the second tab.
					if (scroll_content.ScrollY + 200 >= productDesc.Height) {
						txt_desc.TextColor = Color.Gray;
						txt_desc.VerticalOptions = LayoutOptions.CenterAndExpand;
						boder_desc.IsVisible = false;
						txt_pingjia.TextColor = Color.Red;
						txt_pingjia.VerticalOptions = LayoutOptions.EndAndExpand;
						boder_pingjia.IsVisible = true;
					} else {
						txt_desc.TextColor = Color.Red;
						txt_desc.VerticalOptions = LayoutOptions.EndAndExpand;
						boder_desc.IsVisible = true;
						txt_pingjia.TextColor = Color.Gray;
						txt_pingjia.VerticalOptions = LayoutOptions.CenterAndExpand;
						boder_pingjia.IsVisible = false;
					}
				});
			}
		}
	}
}
