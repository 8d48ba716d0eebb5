/*
 * Lists the user's third-level team members from a single unpaged GET each time the page appears,
 * and replaces the whole collection with every item returned.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class TeamMthirdPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public TeamMthirdPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // This only starts navigation; construction finishes either way, and later visits
            // depend on the server's 401 code.
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                _navigationService.NavigateAsync("LoginPage");
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            await GetTeamUserAsync();
        }

        ObservableCollection<AccountProfileInfo> _acountList;
        /// <summary>
        /// 账号信息集合
        /// </summary>
        public ObservableCollection<AccountProfileInfo> AcountList { get => _acountList; set => SetProperty(ref _acountList, value); }



        public async Task GetTeamUserAsync()
        {
            var url = $"{apiUrl}/Account/TeamUserMThird";
            ServiceResult<List<AccountProfileInfo>> postResult = await ApiGetAsync<List<AccountProfileInfo>>(url);
            // A "401" code leads to LoginPage, any other code except "0" shows the joined messages
            // in an alert, and "0" continues.
            if (postResult.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            if (postResult.Code != "0")
            {
                _userDialogs.Alert(string.Join(",", postResult.Message), null);
                return;
            }

            // Each item is rewritten in place before binding. A non-null picture path becomes a
            // full image URL or "image_default_01", and a null one becomes "setting_head.png". A
            // mobile number longer than 10 characters keeps its first three characters and those
            // from index 7, so "12345678901" becomes "123****8901".
            postResult.Data.ForEach(i =>
            {
                if (i.Picture != null)
                {
                    i.Picture = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Picture + "?imageView2/1/w/160/h/160";
                }
                else
                {
                    i.Picture = "setting_head.png";
                }

                if (i.Mobile != null && i.Mobile.Length > 10)
                {
                    i.Mobile = i.Mobile.Substring(0, 3) + "****" + i.Mobile.Substring(7, i.Mobile.Length - 7);
                }
            });

            AcountList = new ObservableCollection<AccountProfileInfo>(postResult.Data);
        }
    }
}
