/*
 * Maps the TeamMembers table through OrmLite with an auto-increment key; each row pairs a TeamId
 * with an AccountId and adds status, a join date and CreateAccountId. Level here is an int, not
 * the AccountLevel enum used on Account.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("TeamMembers")]
    public class TeamMembersInfo: InfoBase
	{
        [PrimaryKey, AutoIncrement]
        public int TeamMembersId { get; set; }
        public int TeamId { get; set; }
        public int AccountId { get; set; }
        public StatusEnum Status { get; set; }
        public int Level { get; set; }
        public DateTime JoinDate { get; set; }
        public int CreateAccountId { get; set; }
    }
}
