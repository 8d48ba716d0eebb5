/*
 * Backs a page that adds or edits one AlipayInfo record. When navigation brings an AlipayInfo
 * under the "Data" key, OnNavigatedTo copies its fields into the bindable properties and switches
 * the page to edit mode. Without that key, the properties stay empty and Title keeps its add-mode
 * default. AddCommand checks that UserName and AlipayCode are filled, posts the three values to
 * the gateway's Alipay/Save endpoint, and goes back unless the reply reports a failure code.
 * DeleteCommand asks for confirmation, then calls Alipay/Delete for the current AlipayId and goes
 * back on a "0" reply.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 支付宝编辑/添加
    /// </summary>
    public class AlipayEditPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Injected Prism navigation service, used to leave the page after a successful save or
        /// delete.
        /// </summary>
        private readonly INavigationService _navigationService;
        

        public AlipayEditPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
        }


        /// <summary>
        /// 跳转动作执行之前执行
        /// </summary>
        /// <param name="parameters">参数</param>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                Title = "编辑支付宝";

                // The "as" cast yields null for any value that is not an AlipayInfo, so callers
                // must pass that type under "Data".
                var entity = parameters["Data"] as AlipayInfo;

                // In add mode AlipayId stays 0, so Save receives 0 for a new record and the stored
                // id for an edited one.
                AlipayId = entity.AlipayId;
                AlipayCode = entity.AlipayCode;
                UserName = entity.UserName;
                // IsEdit is only ever set to true here, so it marks a page that was opened with an
                // existing record.
                IsEdit = true;
            }
        }



        #region 属性

        private int alipayId;
        /// <summary>
        /// 支付宝ID
        /// </summary>
        public int AlipayId
        {
            get { return alipayId; }
            set { SetProperty(ref alipayId, value); }
        }


        private string alipayCode;
        /// <summary>
        /// 支付宝卡号
        /// </summary>
        public string AlipayCode
        {
            get { return alipayCode; }
            set { SetProperty(ref alipayCode, value); }
        }


        private string userName;
        /// <summary>
        /// 支付宝真实姓名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { SetProperty(ref userName, value); }
        }


        /// <summary>
        /// Default title for add mode; OnNavigatedTo replaces it when a record is passed in.
        /// </summary>
        public string title = "添加支付宝";
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }


        public bool isEdit;
        public bool IsEdit
        {
            get { return isEdit; }
            set { SetProperty(ref isEdit, value); }
        }
        #endregion

        #region 命令
        private ICommand addCommand;
        
        public ICommand AddCommand
        {
            get
            {
                // The command is built on the first read and cached, so every later read returns
                // the same instance.
                return addCommand ?? (addCommand = new Command(() =>
                {
                    // The checks run in order, so with both fields empty only the user-name
                    // message appears.
                    if (string.IsNullOrEmpty(UserName))
                    {
                        _userDialogs.Alert("用户名不能为空");
                        return;
                    }

                    if (string.IsNullOrEmpty(AlipayCode))
                    {
                        _userDialogs.Alert("卡号不能为空");
                        return;
                    }

                    //保存支付宝
                    var adjustPriceRecord = $@"{ConfigDomain.gatewayUrl}/Alipay/Save";
                    // The reply is handled in the callback; the command body does not await this
                    // call.
                    ApiPostAsync<int>(adjustPriceRecord, new AlipayPost
                    {
                        AlipayId = AlipayId,
                        AlipayCode = AlipayCode,
                        UserName = UserName
                    },
                    async (postResult) =>
                    {
                        // Only a non-null reply whose Code differs from "0" stops here; a null
                        // reply or Code "0" both fall through to going back. For example, Code "1"
                        // shows the message and keeps the page open.
                        if (postResult != null && postResult.Code != "0")
                        {
                            // The reply's Message is joined with commas before it is shown.
                            _userDialogs.Alert(string.Join(",", postResult.Message));
                            return;
                        }

                        await _navigationService.GoBackAsync();
                    });
                }));
            }
        }
        #endregion



        private ICommand deleteCommand;
        
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new Command(
                   () =>
                   {
                       // The dialog shows the AlipayCode as its message; the delete request runs
                       // only inside OnAction, after the user presses OK.
                       _userDialogs.Confirm(new Acr.UserDialogs.ConfirmConfig()
                       {
                           Message = $"{AlipayCode}",
                           Title = $"正在删除记录",
                           OkText = "确定",
                           CancelText = "取消",
                           OnAction = async (isOk) =>
                           {
                               if (!isOk)
                                   return;

                               try
                               {
                                   // In add mode AlipayId is 0, so confirming does nothing and no
                                   // request is sent.
                                   if (AlipayId > 0)
                                   {
                                       var apiUrl = $@"{ConfigDomain.gatewayUrl}/Alipay/Delete?id={AlipayId}";
                                       var accountBank = await ApiGetAsync<int>(apiUrl);
                                       // Only a "0" code leaves the page; any other reply keeps
                                       // the user here without a message.
                                       if (accountBank != null && accountBank.Code == "0")
                                       {
                                           //删除成功后,刷新页面
                                           await _navigationService.GoBackAsync();
                                       }
                                   }
                               }
                               catch (Exception ex)
                               {
                                   // Any exception from the request is shown in an alert with its
                                   // message instead of leaving the async callback.
                                   _userDialogs.Alert(new Acr.UserDialogs.AlertConfig()
                                   {
                                       Title = "异常结果",
                                       Message = ex.Message,
                                       OkText = "确定"
                                   });
                               }
                           }
                       });
                   }
                ));
            }
        }
    }
}
