/*
 * Edits the nickname. It starts from the current user's nickname and rejects an empty one. It then
 * posts the new name, and on success writes it to the local Customer row and to the in-memory user
 * before going back with the name as a parameter.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using System;
using System.Windows.Input;
using WelviDor.Data.Model;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class UpdateUserNamePageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// username
        /// </summary>
        private string _userName;
        /// <summary>
        /// username
        /// </summary>
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }


        /// <summary>
        /// 消息提示
        /// </summary>
        private string _message;
        /// <summary>
        /// 消息提示
        /// </summary>
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        /// <summary>
        /// 确认修改昵称
        /// </summary>
        public ICommand ConfirmCommand { get; set; }

        public UpdateUserNamePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            ConfirmCommand = new Command(() =>
            {
                UpdateUserName();
            });

            // Fills the field with the current nickname, so the page opens showing the existing
            // name.
            UserName = UserInfo.NickName;
        }

        public void UpdateUserName()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                Message = "昵称不能为空";
                return;
            }

            // Needs a local Customer row with Status set; the same row is updated later in the
            // success callback, so both must refer to it.
            DbBaseSqlit<Customer> db = new DbBaseSqlit<Customer>();
            var currentAccount = db.Single(i => i.Status);
            if (currentAccount == null)
            {
                // With no such row the user goes to login and no request is sent.
                _navigationService.NavigateAsync("LoginPage");
                return;
            }

            string url = $"{apiUrl}/Account/UpdateUserName";
            this.ApiPostAsync<int>(url, new AccountUpdateUserNamePost
            {
                UserName = UserName
            }, (postResult) =>
            {
                // A null result does nothing, so Message keeps whatever it showed before.
                if (postResult != null)
                {
                    if (postResult.Code != "0")
                    {
                        // Only the first server message is shown, and it goes to the page's
                        // Message rather than a dialog.
                        Message = postResult.Message[0].ToString();
                    }
                    else
                    {
                        // Updates the local database, then the in-memory UserInfo, then navigates,
                        // so the previous page can read "NickName" from the back-navigation
                        // parameters.
                        currentAccount.NickName = UserName;
                        db.Update(currentAccount);
                        UserInfo.NickName = UserName;
                        _navigationService.GoBackAsync(new NavigationParameters {
                            {"NickName",UserName }
                        });
                    }
                }
            });
        }
    }
}
