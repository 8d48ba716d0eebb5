/*
 * Holds the account id, two names, the avatar path, and a session Token with its TimeStamp, both
 * as strings.
 */
namespace WelviDor.Data.Model
{
    /// <summary>
    /// 登录/注册成功后返回的用户
    /// </summary>
    public class SSCustomer
    {
        public int AccountId { get; set; }

        public string Name { get; set; }

        public string NickName { get; set; }

        public string Img { get; set; }

        public string Token { get; set; }

        public string TimeStamp { get; set; }
    }
}
