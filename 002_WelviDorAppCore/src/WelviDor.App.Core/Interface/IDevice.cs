/*
 * Contract exposing the screen size as a Xamarin.Forms Size.
 */
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    public interface IDevice
    {
        Size ScreenSize { get; }
    }
}
