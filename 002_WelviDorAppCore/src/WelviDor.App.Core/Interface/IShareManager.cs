/*
 * Platform share hook taking the content type, target platform and a loosely typed payload, with
 * an optional command that reports the outcome.
 */
using System.Windows.Input;

namespace WelviDor.App.CoreBase
{
    public interface IShareManager
    {
        void Share(ShareType type, SharePlatform Platform, object Content, ICommand resultCommand = null);    
    }

    public enum ShareType
    {
        Text,
        Img,
        ImgList,
        Url,
        Video,
        Music,
        Gif,     
        MinApp,
        /// <summary>
        /// Alias only: Picture equals Img (1), so both names compare and switch as the same value.
        /// </summary>
        Picture = Img
    }

    public enum SharePlatform
    {
        WX,
        QQ,   
        WX_PengYouQuan,
        /// <summary>
        /// Aliases only: WeChat and WeiXin equal WX (0), while WeChatPY and PengYouQuan equal
        /// WX_PengYouQuan (2).
        /// </summary>
        WeChat = WX, WeiXin = WX, WeChatPY = WX_PengYouQuan, PengYouQuan = WX_PengYouQuan
    }
}
