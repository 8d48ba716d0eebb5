/*
 * Adds or edits one bank card. If navigation passes a "Data" parameter, the page switches to edit
 * mode and copies that card's id, number, bank and holder name into bindable properties. Otherwise
 * those properties stay empty and the id stays 0. AddCommand validates the same properties, posts
 * them to the Save endpoint and goes back afterwards. DeleteCommand asks for confirmation and then
 * calls the Delete endpoint for a card that already has an id. Because both commands read the
 * properties OnNavigatedTo filled, whatever the user changed in the bound fields is what gets
 * sent.
 */
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AccountBankEditPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        #region Propertys
        private AccountBankInfo _accountBank;
        public AccountBankInfo AccountBank
        {
            get { return _accountBank; }
            set { SetProperty(ref _accountBank, value); }
        }

        private int accountBankId;
        public int AccountBankId
        {
            get => accountBankId;
            set
            {
                SetProperty(ref accountBankId, value);
            }
        }

        private string bankCode;
        public string BankCode
        {
            get => bankCode;
            set
            {
                SetProperty(ref bankCode, value);
            }
        }

        private string bankName;
        public string BankName
        {
            get => bankName;
            set
            {
                SetProperty(ref bankName, value);
            }
        }

        private string userName;
        public string UserName
        {
            get => userName;
            set
            {
                SetProperty(ref userName, value);
            }
        }

        /// <summary>
        /// Starts as the add-card title; OnNavigatedTo replaces it with the edit title only when a
        /// card is passed in.
        /// </summary>
        public string title = "添加银行卡";
        public string Title
        {
            get => title;
            set
            {
                SetProperty(ref title, value);
            }
        }


        public bool isEdit = false;
        /// <summary>
        /// 是否是编辑
        /// </summary>
        public bool IsEdit { get => isEdit; set => SetProperty(ref isEdit, value); }
        #endregion

        public AccountBankEditPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Only a parameter set containing the "Data" key counts as editing. Without it every field
        /// keeps its default, so AccountBankId stays 0 and the page behaves as an add page.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            //判断是否是编辑状态跳转
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                Title = "编辑银行卡";
                // The value is cast with as, so the passed object must be an AccountBankInfo. The
                // fields copied below become the editable form state.
                var accountBank = parameters["Data"] as Data.Model.AccountBankInfo;

                AccountBankId = accountBank.AccountBankId;
                BankCode = accountBank.BankCode;
                BankName = accountBank.BankName;
                UserName = accountBank.UserName;
                IsEdit = true;
            }
        }

        private ICommand addCommand;
        /// <summary>
        /// Created on first read and cached in addCommand, so every read of AddCommand returns one
        /// command instance.
        /// </summary>
        public ICommand AddCommand => addCommand ?? (addCommand = new Command(() =>
        {
            // Checks run in the order holder name, card number, bank. The first null or empty
            // field shows its alert and stops, so a tap produces at most one message.
            if (string.IsNullOrEmpty(UserName))
            {
                _userDialogs.Alert("用户名不能为空");
                return;
            }
            if (string.IsNullOrEmpty(BankCode))
            {
                _userDialogs.Alert("卡号不能为空");
                return;
            }
            if (string.IsNullOrEmpty(BankName))
            {
                _userDialogs.Alert("银行不能为空");
                return;
            }

            string postUrl = $"{webApiDomain}WelviDor/AccountBank/Save";
            // The id is sent along with the fields: 0 for a card opened without "Data", the edited
            // card's id otherwise. The callback decides what happens once the post returns.
            ApiPostAsync<int>(postUrl, new AccountBankPost
            {
                AccountBankId = AccountBankId, 
                BankCode = BankCode,
                BankName = BankName,
                UserName = UserName
            },
                postResult =>
                {
                    // Only a result whose code is not "0" counts as a failure, and its messages
                    // are joined with commas. A null result falls through and the page goes back
                    // just as on success.
                    if (postResult != null && postResult.Code != "0")
                    {
                        _userDialogs.Alert(string.Join<string>(",", postResult.Message));
                        return;
                    }
                    _navigationService.GoBackAsync();
                });
        }));

        private ICommand deleteCommand;

        /// <summary>
        /// The confirmation shows the card number as its message; all the work happens in OnAction
        /// after the user answers.
        /// </summary>
        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new Command(() =>
        {
            //删除作业
            _userDialogs.Confirm(new ConfirmConfig()
            {
                Message = $"{BankCode}",
                Title = "正在删除记录",
                OkText = "确定",
                CancelText = "取消",
                OnAction = async delegate (bool isOk)
                {

                    // Cancel ends here without sending any request.
                    if (!isOk) return;
                    try
                    {
                        // A card without an id (the add case, id 0) is never sent to the delete
                        // endpoint, so confirming only closes the dialog.
                        if (AccountBankId > 0)
                        {
                            string pageUrl = $"{webApiDomain}WelviDor/AccountBank/Delete?id={AccountBankId}";
                            //发送地址到服务器
                            ServiceResult<int> pageResult = await ApiGetAsync<int>(pageUrl);
                            // The page goes back only on code "0"; any other code or a null result
                            // leaves it open.
                            if (pageResult != null && pageResult.Code == "0")
                            {
                                await _navigationService.GoBackAsync();
                            }
                        }
                    }
                    catch (System.Exception exr)
                    {
                        // Exceptions raised while requesting or navigating are shown in an alert
                        // with the exception text instead of escaping the async delegate.
                        _userDialogs.Alert(new AlertConfig
                        {
                            Title = "异常结果",
                            Message = exr.Message,
                            OkText = "确定"
                        });
                    }
                }
            });
        }));
    }
}
