/*
 * Drives the team statistics page. On navigation it checks that a user is signed in, reads a total
 * count from the "Data" parameter, fills a donut chart from the M1/M2/M3 figures for one period,
 * and then loads the plain M1/M2/M3 counts. TimeLineCommand reloads the chart for Day, Week, Month
 * or Year and repaints the tabs by replacing TeamTimeline with a new TeamTimelineModel. The three
 * M commands all open the same detail page and differ only in the level they pass.
 */
using Microcharts;
using Prism.Navigation;
using SkiaSharp;
using WelviDor.App.CoreBase;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Input;
using WelviDor.Data.Model;
using Xamarin.Forms;
using Entry = Microcharts.Entry;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// Most state here is bindable: each setter goes through SetProperty, so the view refreshes
    /// when a value is replaced, not when a property of a held object changes.
    /// </summary>
    public class TeamPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// 服务端用户统计数据
        /// </summary>
        private Chart _chartData;

        /// <summary>
        /// 服务端用户统计数据
        /// </summary>
        public Chart ChartData { get => _chartData; set => SetProperty(ref _chartData, value); }

        /// <summary>
        /// 时间轴颜色
        /// </summary>
        private TeamTimelineModel teamTimeline;

        /// <summary>
        /// 时间轴颜色
        /// </summary>
        public TeamTimelineModel TeamTimeline { get => teamTimeline; set => SetProperty(ref teamTimeline, value); }

        /// <summary>
        /// M1人数
        /// </summary>
        public ICommand MfirstCommand { get; set; }

        /// <summary>
        /// M2人数
        /// </summary>
        public ICommand MsecondCommand { get; set; }

        /// <summary>
        /// M3人数
        /// </summary>
        public ICommand MthirdCommand { get; set; }

        /// <summary>
        /// Filled only by GetTeamMAsync, separately from the chart entries, which come from a
        /// different endpoint and the selected period.
        /// </summary>
        private int _mfirst;
        /// <summary>
        /// M1人数
        /// </summary>
        public int Mfirst { get => _mfirst; set => SetProperty(ref _mfirst, value); }

        private int _msecond;
        /// <summary>
        /// M2人数
        /// </summary>
        public int Msecond { get => _msecond; set => SetProperty(ref _msecond, value); }

        private int _mthird;
        /// <summary>
        /// M3人数
        /// </summary>
        public int Mthird { get => _mthird; set => SetProperty(ref _mthird, value); }

        /// <summary>
        /// 传进来总人数
        /// </summary>
        private int _teamCount;
        /// <summary>
        /// 传进来总人数
        /// </summary>
        public int TeamCount { get => _teamCount; set => SetProperty(ref _teamCount, value); }

        /// <summary>
        /// The M commands are built once here, while TimeLineCommand is built lazily on first read.
        /// </summary>
        public TeamPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // All three commands navigate to "TeamMfirstPage"; only the "Data" value ("M1", "M2"
            // or "M3") tells that page which level to list.
            MfirstCommand = new Command(() =>
            {
                _navigationService.NavigateAsync("TeamMfirstPage", new NavigationParameters
                {
                    {"Data",  "M1" }
                });
            });

            MsecondCommand = new Command(() =>
            {
                _navigationService.NavigateAsync("TeamMfirstPage", new NavigationParameters
                {
                    {"Data",  "M2" }
                });
            });

            MthirdCommand = new Command(() =>
            {
                _navigationService.NavigateAsync("TeamMfirstPage", new NavigationParameters
                {
                    {"Data",  "M3" }
                });
            });
        }

        /// <summary>
        /// Does nothing; all loading happens in OnNavigatingTo.
        /// </summary>
        protected override void Loading()
        {

        }

        /// <summary>
        /// 当前 ViewModel 导航到此页面时执行
        /// </summary>
        /// <param name="parameters">传输的数据</param>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            // With no user, or an AccountId of zero or less, the page sends the user to login and
            // skips every request below.
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            // The "Data" value is read as text and converted with ToInt(0) before it is stored as
            // TeamCount.
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                string Data = parameters["Data"].ToString();
                TeamCount = Data.ToInt(0);
            }
            try
            {
                // The loading dialog opened here is closed in the finally block, so it is hidden
                // on success and on failure alike.
                _userDialogs.ShowLoading("正在加载");

                // The first load always uses the Year period, so the tab colors set next highlight
                // Year to match.
                await GetTeamInfoAsync(TimeType.Year);

                TeamTimeline = new TeamTimelineModel
                {
                    DayTextColor = "#000",
                    DayLineColor = "#FFF",
                    WeekTextColor = "#000",
                    WeekLineColor = "#FFF",
                    MonthTextColor = "#000",
                    MonthLineColor = "#FFF",
                    YearTextColor = "#FF4546",
                    YearLineColor = "#FF4546"
                };

                // Runs after the chart request and the tab colors, so the counts load last.
                await GetTeamMAsync();
            }
            catch (System.Exception)
            {

            }
            finally
            {
                _userDialogs.HideLoading();
            }
        }
       
        /// <summary>
        /// 时间轴 timeLineCommand
        /// </summary>
        private ICommand timeLineCommand;
        /// <summary>
        /// 时间轴 timeLineCommand
        /// </summary>
        public ICommand TimeLineCommand
        {
            get
            {
                // Built on first read and cached in timeLineCommand, so bindings always get the
                // same command instance.
                return timeLineCommand ?? (timeLineCommand = new Command<string>(async (string tab) =>
                {
                    // Each case loads the chart for its period and then highlights only that tab:
                    // "#FF4546" for its text and line, "#000" text and "#FFF" line for the other
                    // three.
                    switch (tab)
                    {
                        case "Day":
                            await GetTeamInfoAsync(TimeType.Day);
                            TeamTimeline = new TeamTimelineModel
                            {
                                DayTextColor = "#FF4546",
                                DayLineColor = "#FF4546",
                                WeekTextColor = "#000",
                                WeekLineColor = "#FFF",
                                MonthTextColor = "#000",
                                MonthLineColor = "#FFF",
                                YearTextColor = "#000",
                                YearLineColor = "#FFF"
                            };
                            break;
                        case "Week":
                            await GetTeamInfoAsync(TimeType.Week);
                            TeamTimeline = new TeamTimelineModel
                            {
                                DayTextColor = "#000",
                                DayLineColor = "#FFF",
                                WeekTextColor = "#FF4546",
                                WeekLineColor = "#FF4546",
                                MonthTextColor = "#000",
                                MonthLineColor = "#FFF",
                                YearTextColor = "#000",
                                YearLineColor = "#FFF"
                            };
                            break;
                        case "Month":
                            await GetTeamInfoAsync(TimeType.Month);
                            TeamTimeline = new TeamTimelineModel
                            {
                                DayTextColor = "#000",
                                DayLineColor = "#FFF",
                                WeekTextColor = "#000",
                                WeekLineColor = "#FFF",
                                MonthTextColor = "#FF4546",
                                MonthLineColor = "#FF4546",
                                YearTextColor = "#000",
                                YearLineColor = "#FFF"
                            };
                            break;
                        case "Year":
                            await GetTeamInfoAsync(TimeType.Year);
                            TeamTimeline = new TeamTimelineModel
                            {
                                DayTextColor = "#000",
                                DayLineColor = "#FFF",
                                WeekTextColor = "#000",
                                WeekLineColor = "#FFF",
                                MonthTextColor = "#000",
                                MonthLineColor = "#FFF",
                                YearTextColor = "#FF4546",
                                YearLineColor = "#FF4546"
                            };
                            break;
                        // Any other tab value, including null, calls GetTeamInfoAsync with its
                        // default of TimeType.Day and highlights the Day tab.
                        default:
                            await GetTeamInfoAsync();

                            TeamTimeline = new TeamTimelineModel
                            {
                                DayTextColor = "#FF4546",
                                DayLineColor = "#FF4546",
                                WeekTextColor = "#000",
                                WeekLineColor = "#FFF",
                                MonthTextColor = "#000",
                                MonthLineColor = "#FFF",
                                YearTextColor = "#000",
                                YearLineColor = "#FFF"
                            };
                            break;
                    }
                }));
            }
        }

        /// <summary>
        /// 获取用户统计
        /// </summary>
        /// <returns></returns>
        public async Task GetTeamInfoAsync(TimeType type = TimeType.Day)
        {
            // Posts the period type to the team statistics endpoint; the chart is replaced only
            // inside the callback.
            string url = $"{apiUrl}/Account/TeamUserStatistics";
            ApiPostAsync<AccountModel>(url, new AccountUserStatisticsQuery
            {
                Type = type
            }, (postResult) =>
            {
                // A null result or any Code other than "0" leaves the previous chart in place.
                if (postResult != null)
                {
                    if (postResult.Code == "0")
                    {
                        // One donut slice per level, in the fixed order M1, M2, M3, each with its
                        // own color; for example Data values 5, 3 and 2 give three slices sized
                        // from those values.
                        var r = new DonutChart();
                        r.Entries = new List<Entry>
                    {
                        new Entry(postResult.Data.Mfirst)
                        {
                            Label = "M1",
                            Color = SKColor.Parse("#FF4546")
                        },
                        new Entry(postResult.Data.Msecond)
                        {
                            Label = "M2",
                            Color = SKColor.Parse("#19BA98")
                        },
                        new Entry(postResult.Data.Mthird)
                        {
                            Label = "M3",
                            Color = SKColor.Parse("#F4D968")
                        }
                    };
                        // Assigning a new chart object, not changing the old one, is what makes
                        // SetProperty notify the view.
                        ChartData = r;
                    }
                }

            });

        }

        /// <summary>
        /// 获取团队M等级人数
        /// </summary>
        /// <returns></returns>
        public async Task GetTeamMAsync()
        {
            // Reads the per-level counts with a GET request, with no period.
            string url = $"{apiUrl}/Account/TeamUserMStatistics";
            var postResult = await ApiGetAsync<AccountModel>(url);
            // Code "401" goes to login; any other code except "0" shows the server messages joined
            // with commas.
            if (postResult.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
            }
            else if (postResult.Code != "0")
            {
                _userDialogs.Alert(string.Join(",", postResult.Message));
            }
            else
            {
                // A success result with no Data is also sent to login, so the counts keep their
                // old values.
                if (postResult.Data == null)
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
                Mfirst = postResult.Data.Mfirst;
                Msecond = postResult.Data.Msecond;
                Mthird = postResult.Data.Mthird;
            }
        }
    }

    /// <summary>
    /// Holds the text and underline colors for the four period tabs as color strings;
    /// TeamPageViewModel replaces the whole object whenever the selection changes, so a binding to
    /// TeamTimeline sees each new set.
    /// </summary>
    public class TeamTimelineModel
    {
        /// <summary>
        /// 天字体颜色
        /// </summary>
        public string DayTextColor { get; set; }

        /// <summary>
        /// 天下边线颜色
        /// </summary>
        public string DayLineColor { get; set; }

        /// <summary>
        /// 周字体颜色
        /// </summary>
        public string WeekTextColor { get; set; }

        /// <summary>
        /// 周下边线颜色
        /// </summary>
        public string WeekLineColor { get; set; }

        /// <summary>
        /// 月字体颜色
        /// </summary>
        public string MonthTextColor { get; set; }

        /// <summary>
        /// 月下边线颜色
        /// </summary>
        public string MonthLineColor { get; set; }

        /// <summary>
        /// 年字体颜色
        /// </summary>
        public string YearTextColor { get; set; }

        /// <summary>
        /// 年下边线颜色
        /// </summary>
        public string YearLineColor { get; set; }

        public TeamTimelineModel() { }
    }
}
