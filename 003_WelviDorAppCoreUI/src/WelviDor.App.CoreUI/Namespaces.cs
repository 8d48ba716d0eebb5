// Namespaces that own files name only in `using` lines (no type of theirs is used); declared so the usings compile.
namespace WelviDor.Api { }
namespace WelviDor.App.Common { }
namespace WelviDor.App.Core.Auth { }
namespace WelviDor.App.Core.Common { }
namespace WelviDor.App.Core.Configs { }
namespace WelviDor.App.Core.Helpers { }
namespace WelviDor.App.CoreBase.Behaviors { }
namespace WelviDor.App.CoreBase.EffectCode { }
namespace WelviDor.App.CoreBase.Extensions { }
namespace WelviDor.App.CoreBase.Helpers { }
namespace WelviDor.App.CoreBase.Models { }
namespace WelviDor.App.CoreBase.Models.Account { }
namespace WelviDor.App.CoreBase.Services { }
namespace WelviDor.App.CoreBase.ViewModels { }
namespace WelviDor.App.CoreUI.Model { }
namespace WelviDor.App.CoreUI.Stores { }
namespace WelviDor.App.CoreUI.ViewModel { }
namespace WelviDor.App.CoreUI.ViewModels.Account { }
namespace WelviDor.App.CoreUI.ViewModels.Product { }
namespace WelviDor.App.CoreUI.ViewModels.Recommend { }
namespace WelviDor.App.Models { }
namespace WelviDor.App.QueryParam { }
namespace WelviDor.DSService { }
namespace WelviDor.Data.Goods { }
namespace WelviDor.Data.Http { }
namespace WelviDor.Data.Model.Account { }
namespace WelviDor.Data.Model.BusinessModel.OrderModel { }
namespace WelviDor.Data.Model.Goods { }
namespace WelviDor.Data.Model.Http { }
namespace WelviDor.Data.RestModel { }
namespace WelviDor.Data.Service { }
namespace WelviDor.FormCommon { }
namespace WelviDor.Services { }
namespace WelviDor.model.Admin { }
namespace WelviDor.Model
{
    // `using static WelviDor.Model.Constants;` (UpdatePayPasswordPage.xaml.cs) needs a type
    internal static class Constants { }
}

// Third-party namespaces imported the same way; an empty namespace in a referenced stand-in assembly would not be
// seen, so they are declared here.
namespace Prism.Services { }
namespace Prism.Behaviors { }
namespace Prism.AppModel { }
namespace Prism.Navigation.Xaml { }
namespace Rg.Plugins.Popup.Extensions { }
