/*
 * Shows the user's notifications as a paged list with refresh, load-more and mark-as-read.
 * NotifyModel wraps each NotifyInfo with display text and read or unread colors. SearchNotifyAsync
 * fetches a page from Notify/GetByUser and either replaces NotifyList or appends to it. Each row
 * gets a relative time from DateFormatToString and a type label from SetType. Every row's
 * NotifyCommand is the shared NotifyReadCommand, which reports the read to the server and then
 * repaints that row in the read colors.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Mvvm;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// Row model for one notification. Only the two color properties raise change notifications, so
    /// they are the only ones that refresh a row already on screen.
    /// </summary>
    public class NotifyModel : BindableBase
    {    
        public NotifyInfo Notify { get; set; }

        public string NotifyTypeDesc{ get; set; }
        private string readNotifyTypeDescColor;
        public string ReadNotifyTypeDescColor
        {
            get { return readNotifyTypeDescColor; }
            set { SetProperty(ref readNotifyTypeDescColor, value); }
        }

        private string readBoxColor;
        public string ReadBoxColor
        {
            get { return readBoxColor; }
            set { SetProperty(ref readBoxColor, value); }
        }

        public string TimeDesc { get; set; }

        public ICommand NotifyCommand { get; set; }
    }

    public class NotifyPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private ObservableCollection<NotifyModel> _notifyList;
        public ObservableCollection<NotifyModel> NotifyList
        {
            get { return _notifyList; }
            set { SetProperty(ref _notifyList, value); }
        }

        private string _searchKey = string.Empty;
        private PageInfo _page = new PageInfo { Page = 1, Size = 6 };
        /// <summary>
        /// Starts as a CreateDate ascending sort. RefreshSearchParms sets it to null, and both
        /// navigation and refresh call that method.
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo> { new SortInfo { Key = "CreateDate", Sort = SortEnum.Asc } };       
      
        private bool isNoMore;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }

        public NotifyPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        protected override void Loading()
        {
            
        }

        async public override void OnNavigatedTo(INavigationParameters parameters)
        {
            //1.刷新搜索参数
            RefreshSearchParms();
            // Unlike refresh, this load does not set IsBusy before sending the request.
            await SearchNotifyAsync(_searchKey, _page, _sorts,false);
            
        }
        private ICommand refreshCommand;
        public ICommand RefreshCommand =>
           refreshCommand ?? (refreshCommand = new Command(async () =>
           {
               //1.刷新搜索参数
               RefreshSearchParms();
               // The parameters are reset before the busy check, so a refresh during a pending
               // request still moves the page back to 1 but sends nothing.
               if (IsBusy)
                   return;

               IsBusy = true;
               await SearchNotifyAsync(_searchKey, _page, _sorts,false);
           }));

        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand =>
        loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
            // Stops once an earlier page came back empty or a request is still running. Otherwise
            // it asks for the next page number.
            if (isNoMore || IsBusy)
                return;

            IsBusy = true;
            _page.Page = _page.Page + 1;
            await SearchNotifyAsync(_searchKey, _page, _sorts,true);
        }));

        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            // After this, every later query, including load-more, sends Sorts as null.
            _sorts = null;
        }

        async private Task SearchNotifyAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<NotifyInfo> dataList = null;
            var url = $"{apiUrl}/Notify/GetByUser";
            // The query carries only paging and sorting.
            var query = new WithdrawalQuery { Page = page, Sorts = sorts };
            base.ApiPostAsync<List<NotifyInfo>>(url, query, postResult =>
             {
                 // IsBusy is cleared as soon as any reply arrives, including a null one.
                 IsBusy = false;
                 if (postResult != null)
                 {                    
                     if (postResult.Data != null)
                     {
                         if (postResult.Data.Count > 0)
                         {
                             dataList = postResult.Data;
                         }
                         else
                         {
                             // An empty page marks the end, and LoadMoreCommand does nothing until
                             // a refresh clears IsNoMore.
                             IsNoMore = true;
                         }
                     }
                 }

                 if (dataList != null)
                 {
                     // Load-more appends rows to the existing collection. Other loads replace it
                     // with a new one.
                     if (isMore)
                     {                         
                            dataList.ForEach(i =>
                            {
                                // Appended rows get the same mapping as a fresh load: relative
                                // time, read or unread colors, type label and the shared
                                // NotifyReadCommand.
                                NotifyList.Add(new NotifyModel
                                {
                                    Notify = i,
                                    TimeDesc = DateFormatToString(i.CreateDate),
                                    ReadBoxColor = i.IsRead ? "#e8e8e8" : "#FF4546", //字体框体#FF4546;已读框体#e8e8e8
                                    ReadNotifyTypeDescColor = i.IsRead ? "#868686" : "#000000",  //字体颜色 已读#868686,未读#000000
                                    NotifyTypeDesc = SetType(i.NotifyType) ,
                                    NotifyCommand = NotifyReadCommand,
                                });
                            });
                     }
                     else
                     {
                         NotifyList = new ObservableCollection<NotifyModel>(dataList.Select(item => new NotifyModel
                         {
                             Notify = item,
                             TimeDesc = DateFormatToString(item.CreateDate),
                             ReadBoxColor = item.IsRead ? "#e8e8e8" : "#FF4546",  //字体框体#FF4546;已读框体#e8e8e8
                             ReadNotifyTypeDescColor = item.IsRead ? "#868686" : "#000000",   //字体颜色 已读#868686,未读#000000
                             NotifyTypeDesc = SetType(item.NotifyType),
                             NotifyCommand = NotifyReadCommand,
                         }));
                     }
                 }
             });
        }

        /// <summary>
        /// Maps each listed NotifyType to its own description. Any other value falls back to the
        /// Asset description.
        /// </summary>
        private string SetType(NotifyType parameters)
        {
            string Type="";
            switch(parameters)
            {
                case NotifyType.Asset:
                    Type = NotifyType.Asset.GetDescription();

                    break;
                case NotifyType.Order:
                    Type = NotifyType.Order.GetDescription();
                    break;
                case NotifyType.Withdrawal:
                    Type = NotifyType.Withdrawal.GetDescription();
                    break;
                case NotifyType.Review:
                    Type = NotifyType.Review.GetDescription();
                    break;
                case NotifyType.Service:
                    Type = NotifyType.Service.GetDescription();
                    break;
                case NotifyType.File:
                    Type = NotifyType.File.GetDescription();
                    break;
                case NotifyType.Notification:
                    Type = NotifyType.Notification.GetDescription();
                    break;
                case NotifyType.Sys:
                    Type = NotifyType.Sys.GetDescription();
                    break;
                default:
                    Type = NotifyType.Asset.GetDescription();
                    break;
            }
            return Type;
        }

        /// <summary>
        /// Uses the absolute distance from now, so future dates are formatted like past ones. The
        /// thresholds are strict: exactly 1 day fails "&gt; 1" for days and falls through to hours,
        /// giving "24小时前". 3.5 days gives "3天前", 20 days gives "2周前", 45 days gives "1个月前", and
        /// over 60 days prints the date itself.
        /// </summary>
        public string DateFormatToString(DateTime dt)
        {
            // 获取 当前时间 和 目标时间 的时间差
            TimeSpan Span = (DateTime.Now - dt).Duration();
            // 如果 距离当前时间 超过2个月，则 直接显示 物理时间
            if (Span.TotalDays > 60)
            {
                return dt.ToString("yyyy-MM-dd");
            }
            // 如果 距离当前时间 超过1个月，则 直接显示 '1个月前'
            else if (Span.TotalDays > 30)
            {
                return "1个月前";
            }
            // 如果 距离当前时间 超过14天，显示 '2周前'
            else if (Span.TotalDays > 14)
            {
                return "2周前";
            }
            // 如果 距离当前时间 超过7天，显示 '1周前'
            else if (Span.TotalDays > 7)
            {
                return "1周前";
            }
            // 如果 距离当前时间 超过1天，显示 多少天前
            else if (Span.TotalDays > 1)
            {
                return $"{(int)Math.Floor(Span.TotalDays)}天前";
            }
            // 如果 距离当前时间 超过1小时，显示 多少小时前
            else if (Span.TotalHours > 1)
            {
                // Floor truncates, so 90 minutes (1.5 hours) shows as "1小时前".
                return $"{(int)Math.Floor(Span.TotalHours)}小时前";
            }
            // 如果 距离当前时间 超过1分钟，显示 多少分钟前
            else if (Span.TotalMinutes > 1)
            {
                return $"{(int)Math.Floor(Span.TotalMinutes)}分钟前";
            }
            else if (Span.TotalSeconds >= 1)
            {
                // Both remaining branches return the same text, so anything up to one minute shows
                // as 刚刚.
                return $"刚刚";
            }
            else
            {
                return $"刚刚";
            }
        }

        private ICommand notifyReadCommand;
        public ICommand NotifyReadCommand =>
            notifyReadCommand ?? (notifyReadCommand = new Command<NotifyModel>(async (NotifyModel item) =>
            {
                // Acts only for a non-null, unread notification with a positive id. Every other
                // tap does nothing.
                if (item != null && item.Notify.NotifyId > 0 && item.Notify.IsRead==false)
                {
                    var url = $"{apiUrl}/Notify/ReadNotify?id={item.Notify.NotifyId}";
                    var postResult = await base.ApiGetAsync<int>(url);
                    // A 401 reply sends the user to the login page and leaves the row unchanged.
                    if (postResult.Code == "401")
                    {
                        await _navigationService.NavigateAsync(nameof(Views.LoginPage));
                        return;
                    }
                    if (postResult.Code != "0")
                    {
                        // Other failures show the server message, and the row keeps its unread
                        // colors.
                        _userDialogs.Alert(string.Join(",", postResult.Message), null, null);
                        return;
                    }
                    // On success the bindable color properties change in place, so the row
                    // repaints without reloading the list.
                    item.ReadBoxColor = "#e8e8e8";
                    item.ReadNotifyTypeDescColor = "#868686";
                }
                else
                {
                    return;
                }
            }));

        async private Task NotifyReadAsync(NotifyModel selectedItem)
        {
            // Sends the same read request as NotifyReadCommand but without the null and IsRead
            // checks. On success it only sets the box color.
            if (selectedItem.Notify.NotifyId > 0)
            {
                var url = $"{apiUrl}/Notify/ReadNotify?id={selectedItem.Notify.NotifyId}";

                var postResult = await base.ApiGetAsync<int>(url);
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync(nameof(Views.LoginPage));
                    return;
                }
                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message), null, null);
                    return;
                }
                selectedItem.ReadBoxColor = "#e8e8e8";
            }
        }
    }
}
