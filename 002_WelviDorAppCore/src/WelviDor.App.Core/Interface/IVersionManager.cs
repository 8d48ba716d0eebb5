/*
 * Contract for getting the app version as a string.
 */
namespace WelviDor.App.Core
{
    public interface IVersionManager
    {
        string GetVersion();
    }
}
