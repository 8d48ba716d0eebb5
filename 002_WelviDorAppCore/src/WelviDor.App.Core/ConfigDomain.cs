/*
 * Derives every server address from the one settable ApiUrl. gatewayUrl trims trailing slashes,
 * ServerRoot drops the last path segment, and GetConfig and StaticData.APIUrl build on those two,
 * so changing ApiUrl at run time changes them all.
 */
namespace WelviDor.App.Core
{
    /// <summary>
    /// 服务器地址: 唯一的设置是 ApiUrl (运行时可改), 其余地址都由它派生
    /// </summary>
    public static class ConfigDomain
    {
        /// <summary>
        /// 接口根地址, 含 /WelviDor, 无结尾 /
        /// </summary>
        public static string ApiUrl { get; set; } = "http://localhost:5080/WelviDor";

        /// <summary>
        /// 主机根地址 (ApiUrl 去掉最后一段), 无结尾 /
        /// </summary>
        public static string ServerRoot
        {
            get
            {
                var api = gatewayUrl;
                return api.Substring(0, api.LastIndexOf('/'));
            }
        }

        public static string gatewayUrl => ApiUrl.TrimEnd('/');

        public static string GetConfig(string key)
        {
            switch (key)
            {
                case "ApiUrl":
                    return gatewayUrl;
                case "PayServiceUrl":
                    return ServerRoot + "/PayService";
                case "FileUrl":
                    return ServerRoot + "/Files/";
                case "InviteLink":
                    return ServerRoot + "/Invite/";
                // An unknown key gives null rather than throwing.
                default:
                    return null;
            }
        }
    }

    public static class StaticData
    {
        /// <summary>
        /// 接口根地址, 带结尾 /
        /// </summary>
        public static string APIUrl => ConfigDomain.gatewayUrl + "/";
    }
}
