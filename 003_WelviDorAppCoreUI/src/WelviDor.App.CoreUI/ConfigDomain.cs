/*
 * Forwards the gateway URL and every key lookup unchanged to WelviDor.App.Core.ConfigDomain, so
 * both class names read the same configuration.
 */
namespace WelviDor.App.CoreUI
{
    /// <summary>
    /// 配置（视图模型直接写 ConfigDomain 时由此转到 WelviDor.App.Core.ConfigDomain）
    /// </summary>
    public static class ConfigDomain
    {
        public static string gatewayUrl => WelviDor.App.Core.ConfigDomain.gatewayUrl;

        public static string GetConfig(string key)
        {
            return WelviDor.App.Core.ConfigDomain.GetConfig(key);
        }
    }
}
