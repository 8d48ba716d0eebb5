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
        MinApp
    }

    public enum SharePlatform
    {
        WX,
        QQ,   
        WX_PengYouQuan
    }
}
