/*
 * Base class for Prism view models. It runs startup work and HTTP calls through two static command
 * queues, which UI timers drain. It also wraps the API agent with a login token and maps errors to
 * result codes. Each constructor registers its page's Appearing command with the app and queues
 * its Loading call. EnQueueApi queues a post whose "500" result opens one shared retry dialog.
 * ApiGet, ApiPost and ApiHttpContentPost run synchronously and turn exceptions into ServiceResult
 * codes "401" or "500". The SQLite Customer row with Status true supplies both the cached UserInfo
 * and the token, which is read again on every request.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using WelviDor.App.CoreBase.IDependencyService;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using WelviDor.Data;
using Newtonsoft.Json;
using WelviDor.Agent;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Windows.Input;
using System.Linq.Expressions;

namespace WelviDor.App.CoreBase
{
    public abstract class BaseViewModel : BindableBase, INotifyPropertyChanged, INavigationAware, INavigatedAware, INavigatingAware
    {
        /// <summary>
        /// Set from UserDialogs.Instance in the constructor; EnQueueApi uses it to show the retry
        /// confirm.
        /// </summary>
        protected IUserDialogs _userDialogs;
        /// <summary>
        /// Shared by every view model and filled lazily by the UserInfo getter; nothing in this
        /// class resets it, so once set it is reused for every later read.
        /// </summary>
        public static UserInfo _userInfo = null;
        /// <summary>
        /// True while a retry dialog is on screen, so later "500" results park their call in
        /// pendingRetries instead of opening a second dialog.
        /// </summary>
        static bool isConfirm = false;
        /// <summary>
        /// Calls that failed with "500" while the dialog was open; they are replayed when the user
        /// taps retry and discarded on cancel.
        /// </summary>
        static ConcurrentQueue<Action> pendingRetries = new ConcurrentQueue<Action>();
        /// <summary>
        /// Expression-bodied, so each read returns the current ConfigDomain value; apiUrl and
        /// __domain return the same gateway URL, and webApiDomain is the server root with a
        /// trailing slash.
        /// </summary>
        protected static string apiUrl => WelviDor.App.Core.ConfigDomain.gatewayUrl;
        protected static string webApiDomain => WelviDor.App.Core.ConfigDomain.ServerRoot + "/";
        protected static string __domain => WelviDor.App.Core.ConfigDomain.gatewayUrl;

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value actually changes, so bound
        /// controls update once per transition.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }
        private bool isBusy;

        /// <summary>
        /// Replacing the whole dictionary notifies bindings, but changing entries inside it does
        /// not.
        /// </summary>
        public IDictionary<string, bool> PositionState
        {
            get => positionState;
            set { SetProperty(ref positionState, value); }
        }
        private IDictionary<string, bool> positionState;

        /// <summary>
        /// The static constructor's timers drain these, one command per tick for each queue;
        /// LoadQueue holds each view model's Loading call and ApiQueue holds EnQueueApi requests.
        /// </summary>
        public static ConcurrentQueue<ICommand> LoadQueue = new ConcurrentQueue<ICommand>();
        public static ConcurrentQueue<ICommand> ApiQueue = new ConcurrentQueue<ICommand>();

        /// <summary>
        /// Starts two independent 0.3-second timers; Device.StartTimer runs the callbacks on the UI
        /// thread, and returning true keeps them repeating. Because a tick takes at most one
        /// command, five queued API calls start roughly 0.3, 0.6, 0.9, 1.2 and 1.5 seconds later.
        /// </summary>
        static BaseViewModel()
        {
            Device.StartTimer(TimeSpan.FromSeconds(0.3), () =>
            {
                if (LoadQueue.Count > 0)
                {
                    // TryDequeue can still come back empty if another thread took the item after
                    // the Count check, hence the null test.
                    LoadQueue.TryDequeue(out ICommand c);
                    if (c != null)
                    {
                        // Exceptions are swallowed so a failing command neither escapes the timer
                        // callback nor stops later ticks.
                        try
                        {
                            // For a command that wraps an async lambda, Execute returns at the
                            // first await, so the next tick can start another command before this
                            // one finishes, and exceptions thrown after that await do not reach
                            // this catch.
                            c.Execute(null);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return true;
            });
            Device.StartTimer(TimeSpan.FromSeconds(0.3), () =>
            {
                if (ApiQueue.Count > 0)
                {
                    ApiQueue.TryDequeue(out ICommand c);
                    if (c != null)
                    {

                        try
                        {
                            c.Execute(null);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Requires Application.Current to be a WelviDorApp, because it writes into that app's
        /// AppearingCommands.
        /// </summary>
        protected BaseViewModel()
        {
            _userDialogs = UserDialogs.Instance;
            // Maps the view model to its page by naming convention, e.g. MainPageViewModel becomes
            // MainPage, the key that Current_PageAppearing looks up by page type name.
            var pageName = GetType().Name.Replace("ViewModel", "");
            // Only the first instance of each view model type registers; later instances find the
            // key already present, so their own Appearing is not wired through this path.
            if (!WelviDorApp.Current.AppearingCommands.ContainsKey(pageName))
            {
                WelviDorApp.Current.AppearingCommands.Add(pageName, new Command(Appearing));
            }


            // Loading is deferred to a later LoadQueue tick rather than called here, so an
            // override runs after the derived constructor has finished setting its fields.
            LoadQueue.Enqueue(new Command(() =>
            {
                Loading();
            }));
        }

        /// <summary>
        /// Override for one-time startup work; it runs once per instance on the UI timer, at least
        /// 0.3 s after construction and later if the queue is long.
        /// </summary>
        protected virtual void Loading()
        {
        }

        /// <summary>
        /// Override for work done each time the matching page appears;
        /// WelviDorApp.Current_PageAppearing invokes it through the registered command.
        /// </summary>
        protected virtual void Appearing()
        {
        }

        /// <summary>
        /// Empty Prism navigation hooks for derived view models to override.
        /// </summary>
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedToAsync(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {

        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// 带user的需要自定义
        /// </summary>
        public UserInfo UserInfo
        {
            // Returns the cached static profile when present. Otherwise it reads the first
            // Customer with Status true and builds a profile with only AccountId, NickName and
            // Picture, using a default image name when Img is null. With no active customer it
            // returns null and queries the database again on the next read.
            get
            {
                if (_userInfo != null)
                    return _userInfo;
                else
                {
                    var _db = new DbBaseSqlit<Customer>();
                    var customer = _db.Single(i => i.Status == true);
                    if (customer != null)
                    {
                        _userInfo = new UserInfo()
                        {
                            AccountId = customer.AccountId,
                            NickName = customer.NickName,
                            Picture = customer.Img ?? "profile_image_head_def"
                        };
                    }

                    return _userInfo;
                }
            }
        }

        /// <summary>
        /// Callback that receives the API outcome; EnQueueApi calls it for every code except "500",
        /// which goes to the retry dialog instead.
        /// </summary>
        public delegate void ApiResultMethod<T>(ServiceResult<T> result);

        /// <summary>
        /// 指定api,异步，实体类返回
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public async Task<ServiceResult<T>> ApiGetAsync<T>(string url)
        {
            // Runs the blocking ApiGet on a thread-pool task so awaiting callers are not held up
            // during the request.
            return await Task.Factory.StartNew(() =>
            {

                return ApiGet<T>(url);
            });
        }

        /// <summary>
        /// Async counterpart of ApiPost, run on a thread-pool task; EnQueueApi awaits it.
        /// </summary>
        public async Task<ServiceResult<T>> ApiPostAsync<T>(string url, QueryBase query)
        {
            return await Task.Factory.StartNew(() =>
            {
                return ApiPost<T>(url, query);
            }
            );
        }

        /// <summary>
        /// 指定api,异步，实体类返回
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public void ApiPostAsync<T>(string url, QueryBase query, ApiResultMethod<T> resultMethod)
        {
            // Callback overload: returns at once, and the callback runs after the request has been
            // taken from ApiQueue and completed.
            EnQueueApi<T>(url, query, resultMethod);
        }

        /// <summary>
        /// Queues a command that posts and then routes the result. A "500" result with no dialog
        /// open shows a single retry confirm, and further "500" results arriving meanwhile are
        /// parked. Example: three calls fail while offline; the first opens the dialog and the
        /// other two wait. Tapping retry re-queues all three through this method; tapping cancel
        /// drops them, and none of their callbacks run.
        /// </summary>
        public void EnQueueApi<T>(string url, QueryBase query, ApiResultMethod<T> resultMethod)
        {
            ApiQueue.Enqueue(new Command(async () =>
            {
                var result = await ApiPostAsync<T>(url, query);
                if (result.Code == "500")
                {
                    if (isConfirm)
                    {
                        // Going back through EnQueueApi puts the call on ApiQueue again rather
                        // than running it inline.
                        pendingRetries.Enqueue(() => EnQueueApi<T>(url, query, resultMethod));
                        return;
                    }
                    // Set before the dialog opens so any result handled before the user answers is
                    // parked.
                    isConfirm = true;
                    _userDialogs.Confirm(new ConfirmConfig()
                    {
                        Message = string.Join(",", result.Message),
                        Title = "网络连接错误",
                        OkText = "重试",
                        CancelText = "取消",
                        OnAction = (isOk) =>
                        {
                            // Cleared first so replayed calls that fail again can open a new
                            // dialog.
                            isConfirm = false;
                            if (isOk)
                            {
                                EnQueueApi<T>(url, query, resultMethod);
                            }
                            // The parked queue is emptied in both cases; on cancel the loop only
                            // discards the calls.
                            while (pendingRetries.TryDequeue(out Action retry))
                            {
                                if (isOk)
                                    retry();
                            }
                        },
                    });
                    return;
                }
                // Reached for any code other than "500", including "401" and empty results, so
                // callers must check Code themselves.
                resultMethod(result);
            }));
        }

        /// <summary>
        /// 指定api,异步，实体类返回
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public ServiceResult<T> ApiGet<T>(string url)
        {
            ServiceResult<T> result = null;
            try
            {
                ApiAgent<ServiceResult<T>> api;
                // Uses authenticated headers when a signed-in Customer exists and anonymous ones
                // otherwise; the token is read from SQLite again on every call.
                var token = GetToken();
                if (token != null)
                {
                    api = new ApiAgent<ServiceResult<T>>(token.Token, token.Scheme);
                }
                else
                {
                    api = new ApiAgent<ServiceResult<T>>();
                }
                result = api.GetByJson(url);
                // A null body yields an empty ServiceResult with no code, unlike ApiPost, which
                // turns a null body into a "500" result.
                if (result == null)
                    result = new ServiceResult<T>();
            }
            catch (Exception ex)
            {

                // Exceptions are classified by searching the message text, the inner exception's
                // when there is one, for 401 or Unauthorized. A match returns Code "401" with a
                // permission-expired message; anything else becomes Code "500" with a
                // check-your-network message.
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.Message != null && ex.InnerException.Message.IndexOf("401") > 0 || ex.InnerException.Message.IndexOf("Unauthorized") > 0)
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { "请检查网络连接后重试" } };
                }
                else
                {
                    if (ex.Message != null && (ex.Message.IndexOf("401") > 0 || ex.Message.IndexOf("Unauthorized") > 0))
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { "请检查网络连接后重试" } };
                }
            }
            return result;
        }

        /// <summary>
        /// 指定api,异步，实体类返回
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public ServiceResult<T> ApiPost<T>(string url, QueryBase query)
        {
            ServiceResult<T> result = null;
            try
            {
                ApiAgent<ServiceResult<T>> api;
                var token = GetToken();
                if (token != null)
                {
                    api = new ApiAgent<ServiceResult<T>>(token.Token, token.Scheme);
                }
                else
                {
                    api = new ApiAgent<ServiceResult<T>>();
                }
                result = api.PostByJson(url, query);
                // A null response is reported as a network failure, so EnQueueApi offers a retry
                // for it.
                if (result == null)
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { "请检查网络连接后重试" } };
                return result;
            }
            catch (Exception ex)
            {

                if (ex.InnerException != null)
                {
                    if (ex.InnerException.Message != null && ex.InnerException.Message.IndexOf("401") > 0 || ex.InnerException.Message.IndexOf("Unauthorized") > 0)
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { "请检查网络连接后重试" } };
                }
                else
                {
                    if (ex.Message != null && (ex.Message.IndexOf("401") > 0 || ex.Message.IndexOf("Unauthorized") > 0))
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { "请检查网络连接后重试" } };
                }
            }
            return result;
        }

        /// <summary>
        /// Posts ready-made HttpContent, such as multipart data, instead of a serialized query, and
        /// deserializes the response body itself with Json.NET.
        /// </summary>
        public ServiceResult<T> ApiHttpContentPost<T>(string url, HttpContent content)
        {
            ServiceResult<T> result = null;
            try
            {
                ApiAgent<ServiceResult<T>> api;
                var token = GetToken();
                if (token != null)
                {
                    api = new ApiAgent<ServiceResult<T>>(token.Token, token.Scheme);
                }
                else
                {
                    api = new ApiAgent<ServiceResult<T>>();
                }
                var response = api.HttpContentPost(url, content);
                // .Result blocks the calling thread until the whole body has been read.
                string resultContent = response.Content.ReadAsStringAsync().Result;
                if (resultContent != null)
                {
                    result = JsonConvert.DeserializeObject<ServiceResult<T>>(resultContent);
                }

                return result;
            }
            catch (Exception ex)
            {

                if (ex.InnerException != null)
                {
                    if (ex.InnerException.Message != null && ex.InnerException.Message.IndexOf("401") > 0)
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    // Unlike ApiGet and ApiPost, this "500" result carries the exception's own
                    // message, with a generic fallback when that is null.
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { ex.InnerException.Message ?? "网络异常" } };
                }
                else
                {
                    if (ex.Message != null && (ex.Message.IndexOf("401") > 0 || ex.Message.IndexOf("Unauthorized") > 0))
                    {
                        return new ServiceResult<T> { Code = "401", Message = new List<string> { "权限不足或权限已失效" } };
                    }
                    result = new ServiceResult<T> { Code = "500", Message = new List<string> { ex.Message ?? "网络异常" } };
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the auth pair from the active Customer: the scheme is SysStore followed by
        /// AccountId (AccountId 42 gives SysStore42), and the token is the stored Token with
        /// TimeStamp appended. Returns null when no customer has Status true.
        /// </summary>
        private SSToken GetToken()
        {
            var db = new DbBaseSqlit<Customer>();
            var customer = db.Single(i => i.Status == true);
            if (customer != null)
            {
                return new SSToken
                {
                    Scheme = $"SysStore{customer.AccountId}",
                    Token = $"{customer.Token}{customer.TimeStamp}"
                };
            }
            return null;
        }
    }

    /// <summary>
    /// Scheme and token pair passed to ApiAgent's two-argument constructor.
    /// </summary>
    public class SSToken
    {
        public string Scheme { get; set; }
        public string Token { get; set; }
    }
}
