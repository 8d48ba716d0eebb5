/*
 * Gives Prism's container no Android-specific registrations, since RegisterTypes is empty.
 */
using Prism;
using Prism.Ioc;

namespace WelviDor.App.Forms.Droid
{
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }

}
