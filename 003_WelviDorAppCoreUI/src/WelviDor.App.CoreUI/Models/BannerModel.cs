/*
 * Pairs one banner's data with the command to run when that banner is used.
 */
using WelviDor.Data.Model;
using System.Windows.Input;

namespace WelviDor.App.CoreUI.Models
{
    public class BannerModel
    {
        public BannerSimpleView Data { get; set; }

        public ICommand BannerCommand { get; set; }
    }
}
