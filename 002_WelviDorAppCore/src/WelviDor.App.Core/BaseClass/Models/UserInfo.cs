/*
 * In-memory profile of the signed-in user; BaseViewModel.UserInfo fills only AccountId, NickName
 * and Picture from the Customer row.
 */
namespace WelviDor.App.CoreBase
{
    public class UserInfo
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public string NickName { get; set; }
        public string Mobile { get; set; }
        public string Picture { get; set; }
        public string ClientId { get; set; }
        public string AccessToken { get; set; }
    }
}
