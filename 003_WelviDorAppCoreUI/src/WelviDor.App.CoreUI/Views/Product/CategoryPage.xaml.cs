/*
 * Defines a Xamarin.Forms page whose layout comes entirely from its paired XAML, which is compiled
 * at build time, and whose constructor only loads that markup.
 */
namespace WelviDor.App.CoreUI.Views
{
	using System.Runtime.CompilerServices;
	
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using WelviDor.Data.Model.Http;
	
	using Xamarin.Essentials;
	using WelviDor.Agent;
	using WelviDor.Data.Model;

	using WelviDor.Data.Http;
	
	using Prism;
	using Prism.Commands;
	using Prism.Services;
	using Prism.Navigation;
	using Prism.Mvvm;	
	
	using Acr.UserDialogs;
	using WelviDor.App.Core;
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	// ********************************************************************	
	// 产品二级类目页面 - CategoryPage
	//
	//	只显示放置操作按纽的导航栏
	//	主体，且依分层只显示在显示页面中的部份
	//
	// ********************************************************************	
	public partial class CategoryPage : ContentPage
	{
		// -------------------------
		// 初始化页面
		// -------------------------
		public CategoryPage ()
		{
			// Builds the page's element tree from the XAML. Any code that touches named elements
			// must run after this call.
			InitializeComponent ();	  
		}
	}
}
