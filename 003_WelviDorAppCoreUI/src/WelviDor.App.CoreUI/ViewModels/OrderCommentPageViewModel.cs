/*
 * Drives the comment page in one of two modes, chosen by the navigation parameter: writing a new
 * comment for an order, or showing the comments already posted for it. In write mode,
 * UploadImgCommand collects picked photos into ImgList, and SubmitCommand uploads each photo's
 * stream, gathers the returned paths and saves the comment with the ProductCommentData received on
 * navigation. In view mode, GetProductComment loads the comments, rewrites picture paths to full
 * URLs and masks phone numbers before replacing ProductCommentList. OnNavigatedTo must set
 * ProductCommentData before SubmitCommand runs, because the save reads its OrderId and product
 * list.
 */
using WelviDor.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using WelviDor.Data.Model;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using WelviDor.App.CoreBase;
using Prism.Navigation;
using Plugin.Media;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OrderCommentPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public OrderCommentPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            // The list is created up front so UploadImgCommand can append to it without a null
            // check.
            ImgList = new ObservableCollection<CommentImageModel>();
        }

        private string title = "发布评论";

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        private bool isVisibleUpload = true;

        public bool IsVisibleUpload
        {
            get { return isVisibleUpload; }
            set { SetProperty(ref isVisibleUpload, value); }
        }

        private string _content;

        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        private ProductCommentModel _productCommentData;

        public ProductCommentModel ProductCommentData
        {
            get { return _productCommentData; }
            set { SetProperty(ref _productCommentData, value); }
        }

        private ObservableCollection<CommentImageModel> imgList;

        public ObservableCollection<CommentImageModel> ImgList
        {
            get { return imgList; }
            set { SetProperty(ref imgList, value); }
        }

        private ObservableCollection<ProductCommentDataModel> _productCommentList;

        public ObservableCollection<ProductCommentDataModel> ProductCommentList
        {
            get { return _productCommentList; }
            set { SetProperty(ref _productCommentList, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Without a "Data" entry nothing is set, which leaves the page in write mode with no
            // ProductCommentData.
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                var data = parameters["Data"] as ProductCommentModel;
                // IsUpload is true when OrderInfoPageViewModel.Comment opens this page and false
                // when LookComment does; LookComment fills only OrderId.
                if (data.IsUpload)
                {
                    ProductCommentData = data;
                }
                else
                {
                    // View mode hides the upload area, switches the title text and fetches the
                    // existing comments by order id.
                    IsVisibleUpload = false;
                    Title = "我的评论";
                    GetProductComment(data.OrderId);
                }

            }
        }

        public void GetProductComment(int oderId)
        {
            var url = $"{apiUrl}/ProductComment/GetAccountComment";
            ApiPostAsync<List<ProductCommentDataModel>>(url, new ProductCommentQuery
            {
                OrderId = oderId
            }, postResult =>
            {
                // Only a Code of "0" with non-null Data changes the list; any other result leaves
                // ProductCommentList as it was and shows no message.
                if (postResult != null
                    && postResult.Code == "0")
                {
                    if (postResult.Data != null)
                    {
                        postResult.Data.ForEach(i =>
                        {
                            if (i.ProductComment.Picture != null)
                            {
                                // When the FileUrl setting is empty, the placeholder
                                // "image_default_01" replaces the path; otherwise the path is
                                // prefixed with FileUrl and given a 160 by 160 size query. A null
                                // picture falls back to the local "setting_head.png".
                                i.ProductComment.Picture = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.ProductComment.Picture + "?imageView2/1/w/160/h/160";
                            }
                            else
                            {
                                i.ProductComment.Picture = "setting_head.png";
                            }

                            if (i.ProductComment.Mobile != null
                            && i.ProductComment.Mobile.Length > 10)
                            {
                                // Keeps the first three characters and everything from index 7
                                // onward, so "12345678901" becomes "123****8901"; numbers of 10
                                // characters or fewer are left unchanged.
                                i.ProductComment.Mobile = i.ProductComment.Mobile.Substring(0, 3) + "****" + i.ProductComment.Mobile.Substring(7, i.ProductComment.Mobile.Length - 7);
                            }
                            i.ProductCommentSourceList.ForEach(o =>
                            {
                                if (o.Source != null)
                                {
                                    o.Source = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + o.Source + "?imageView2/1/w/160/h/160";
                                }

                            });
                        });

                        // The whole collection is replaced rather than filled item by item, so the
                        // setter raises a single change notice for the list.
                        ProductCommentList = new ObservableCollection<ProductCommentDataModel>(postResult.Data);
                    }

                }
            });
        }
        private ICommand uploadImgCommand;

        /// <summary>
        /// The parameter picks the behaviour: an existing CommentImageModel has its photo replaced
        /// in place, while null appends a new entry to ImgList.
        /// </summary>
        public ICommand UploadImgCommand => uploadImgCommand ?? (uploadImgCommand = new Command<CommentImageModel>(async (source) =>
        {

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                _userDialogs.Alert("没有照片可供选择", "提示", null);
                return;
            }

            ImageSource imageSource;
            var photo = await CrossMedia.Current.PickPhotoAsync();

            if (photo == null)
                return;

            // The factory calls photo.GetStream each time the image is loaded. The Stream stored
            // below comes from a separate GetStream call and is kept for the upload in
            // SubmitCommand.
            imageSource = ImageSource.FromStream(() =>
            {
                return photo.GetStream();
            });

            if (imageSource != null)
            {
                if (source != null && source != null)
                {
                    source.Image = imageSource;
                    source.Stream = photo.GetStream();
                }
                else
                {
                    ImgList.Add(new CommentImageModel()
                    {
                        Image = imageSource,
                        Stream = photo.GetStream()
                    });
                }



            }
        }));

        private ICommand submitCommand;

        public ICommand SubmitCommand => submitCommand ?? (submitCommand = new Command(async () =>
        {
            try
            {
                // Null content or content shorter than five characters is rejected before any
                // network call; exactly five characters passes.
                if (Content == null || Content.Length < 5)
                {
                    _userDialogs.Alert("评价内容必须大于5个字符", null, null);
                    return;
                }

                ServiceResult<int> postResult = null;

                // The uploads and the save are blocking calls, so they run inside StartNew off the
                // UI thread; postResult is captured there and checked after the await.
                await Task.Factory.StartNew(() =>
                {
                    var source = new List<string>();

                    //上传图片
                    if (ImgList != null
                    && ImgList.Count > 0)
                    {
                        var uploadUrl = $"{apiUrl}/Upload/Upload";

                        // Images upload one at a time in list order. A failed upload or an empty
                        // returned path is skipped silently, and the comment is still saved with
                        // the remaining paths.
                        foreach (var item in ImgList)
                        {
                            var upLoadData = new StreamContent(item.Stream);
                            ServiceResult<string> uploadPostReult = ApiHttpContentPost<string>(uploadUrl, upLoadData);

                            if (uploadPostReult != null
                                && !string.IsNullOrEmpty(uploadPostReult.Data))
                            {
                                source.Add(uploadPostReult.Data);
                            }
                        }
                    }
                    var url = $"{apiUrl}/ProductComment/Save";
                    postResult = ApiPost<int>(url, new ProductCommentPost
                    {
                        OrderId = ProductCommentData.OrderId,
                        ProductCommentList = ProductCommentData.ProductCommentList,
                        SourceList = source,
                        Content = Content
                    });
                });
                // Success needs Code "0" and a positive Data; any other result ends the command
                // without a message.
                if (postResult != null && postResult.Code == "0" && postResult.Data > 0)
                {
                    _userDialogs.Alert("评价成功！", null, null);

                    // Returns to OrderListPage, passing "-1" as its Data parameter.
                    await _navigationService.NavigateAsync("OrderListPage", new NavigationParameters()
                    {
                        {"Data","-1" }
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, uploads, save or navigation is caught here and
                // shown with its message.
                _userDialogs.Alert("网络异常：" + ex.Message, "提示", null);
                return;
            }


        }));
    }

    /// <summary>
    /// Pairs a picked photo's display source with the stream used to upload it; only Image raises a
    /// change notice.
    /// </summary>
    public class CommentImageModel : BindableBase
    {
        private ImageSource image;

        public ImageSource Image
        {
            get { return image; }
            set { SetProperty(ref image, value); }
        }

        public Stream Stream { get; set; }
    }
}
