/*
 * Plain data holder for the subscription-result popup. It carries the texts and image for its
 * layout and the command bound to its single button.
 */
using System.Windows.Input;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 认购结果弹窗数据
    /// </summary>
    public class ChipResultModel
    {
        public string TitleImg { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string Conent { get; set; }

        public string Remark { get; set; }

        public string BtnTxt { get; set; }

        public ICommand BtnCommand { get; set; }
    }
}
