/*
 * Holds bindable display data for chip orders. OrderChipDataModel wraps one OrderInfo with its
 * address, item count, Cancel and Pay visibility flags, and a list of OrderChipItemModel rows.
 * ChipStatuslineModel carries colours for four status groups. Only ChipTime, ChipProgress and
 * ChipRatio go through SetProperty; the other members are plain auto-properties, so changing them
 * after binding raises no change notice from their setters.
 */
using System.Collections.Generic;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OrderChipDataModel : BaseViewModel
    {
        public OrderInfo Order { get; set; }

        public bool IsVisibleCancel { get; set; }

        public bool IsVisiblePay { get; set; }

        public int ItemCount { get; set; }

        public OrderAddressView OrderAddress { get; set; }

        public List<OrderChipItemModel> ItemList { get; set; }
        public OrderChipDataModel()
        {

        }
    }
    public class OrderChipItemModel : BaseViewModel
    {
        private string chipTime;

        public OrderChipItem Item { get; set; }
        /// <summary>
        /// This public backing field belongs to ChipProgress; writing it directly skips
        /// SetProperty, so no change notice is raised.
        /// </summary>
        public double chipProgress;
        public string ChipTime
        {
            get { return chipTime; }
            set { SetProperty(ref chipTime, value); }
        }

        public string StatusImage { get; set; }

        public bool IsVisibleImage { get; set; }

        public string StatusDesc { get; set; }

        public bool IsVisibleStatus { get; set; }

        public bool IsVisibleLookCommand { get; set; }

        public double ChipProgress
        {
            get { return chipProgress; }
            set { SetProperty(ref chipProgress, value); }
        }
        public int chipRatio;
        public int ChipRatio
        {
            get { return chipRatio; }
            set { SetProperty(ref chipRatio, value); }
        }


        /// <summary>
        /// Both commands are assigned from outside; this class never sets them.
        /// </summary>
        public ICommand LookCommentCommand { get; set; }

        public ICommand CommentCommand { get; set; }

        public OrderChipItemModel()
        {

        }
    }

    public class ChipStatuslineModel
    {
        /// <summary>
        /// Each status group (All, PreLottery, ChipSuccess, ChipFail) has a text colour and a line
        /// colour, both kept as strings rather than Color values.
        /// </summary>
        public string AllTextColor { get; set; }

        public string AllLineColor { get; set; }

        public string PreLotteryTextColor { get; set; }

        public string PreLotteryLineColor { get; set; }

        public string ChipSuccessTextColor { get; set; }

        public string ChipSuccessLineColor { get; set; }

        public string ChipFailTextColor { get; set; }

        public string ChipFailLineColor { get; set; }
    }
}
