/*
 * Computes an account's level, team size and number of direct children above Guest from an
 * in-memory tree linked through ChildList, writing the results into the Level, TeamUserCount and
 * PushUserCount columns of the Account table. CurrnetLevel reads TeamCount, which reads PushCount,
 * which reads each child's CurrnetLevel, so every access walks the whole subtree and nothing is
 * cached. Each getter sets a matching IsChanged flag when the stored value differs, and no code
 * here clears one. The six Ignore-marked thresholds are read on every node, so they must be set on
 * each child as well as the root.
 */
using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;
using System.Linq;

namespace WelviDor.Data.Model
{
    [Alias("Account")]
    public class AccountLevelInfo : InfoBase
    {
        [PrimaryKey, AutoIncrement]
        public int AccountId { get; set; }

        public int ParentId { get; set; }

        public StatusEnum Status { get; set; }

        public AccountLevel Level { get; set; }

        //下单统计
        public DateTime LastShopingDate { get; set; }
        public int TeamUserCount { get; set; }
        public int PushUserCount { get; set; }

        [Ignore]
        public AccountLevel CurrnetLevel
        {
            get
            {
                var accountLevel = AccountLevel.Guest;
                var teamTotal = TeamCount;

                // Branches are tried from Partner down and the first match wins. Each branch
                // compares the team total strictly against a team threshold, and the count of
                // children at or above a level against a push threshold, using AccountLevel's
                // numeric order. The child count is evaluated only when the team test passes.
                if (teamTotal > PartnerTeamMember
                    && ChildList.Count(i => i.CurrnetLevel >= AccountLevel.GoldMedal) >= PartnerPushMember)
                {
                    accountLevel = AccountLevel.Partner;
                }
                else if (teamTotal > GoldMedalTeamMember
                    && ChildList.Count(i => i.CurrnetLevel >= AccountLevel.SilverMedal) >= GoldMedalPushMember)
                {
                    accountLevel = AccountLevel.GoldMedal;
                }
                else if (teamTotal > SilverMedalTeamMember
                    && ChildList.Count(i => i.CurrnetLevel > AccountLevel.Guest) >= SilverMedalPushMember)
                {
                    // Example: with SilverMedalTeamMember 3, SilverMedalPushMember 2, and Gold and
                    // Partner team thresholds of 4 or more, a team total of 4 with two children
                    // above Guest gives SilverMedal. A total of exactly 3 falls through, since the
                    // test is strict.
                    accountLevel = AccountLevel.SilverMedal;
                }
                else if (LastShopingDate < DateTime.Now.AddHours(-70))
                {
                    // Reached only when no medal test passes, so Partner and medal levels ignore
                    // LastShopingDate. Otherwise, shopping more than 70 hours before the local
                    // clock gives Guest: 72 hours ago gives Guest and 48 hours ago gives Ordinary.
                    accountLevel = AccountLevel.Guest;
                }
                else
                {
                    accountLevel = AccountLevel.Ordinary;
                }

                // Level is overwritten on read, so merely reading CurrnetLevel changes the
                // persisted property and sets IsChangedLevel.
                if (accountLevel != Level)
                {
                    IsChangedLevel = true;
                    Level = accountLevel;
                }

                return accountLevel;
            }
        }

        [Ignore]
        public bool IsChangedLevel { get; set; }

        [Ignore]
        public bool IsChangedTeamUser { get; set; }

        [Ignore]
        public bool IsChangedPushUser { get; set; }

        [Ignore]
        public int PushCount
        {
            get
            {
                var pushCount = 0;
                if (ChildList != null && ChildList.Count > 0)
                {
                    pushCount = ChildList.Where(i => i.CurrnetLevel > AccountLevel.Guest).Count();
                    if (PushUserCount != pushCount)
                    {
                        PushUserCount = pushCount;
                        IsChangedPushUser = true;
                    }

                    return pushCount;
                }
                else
                {
                    if (PushUserCount != pushCount)
                    {
                        PushUserCount = pushCount;
                        IsChangedPushUser = true;
                    }

                    return 0;
                }
            }
        }
        [Ignore]
        public int TeamCount
        {
            get
            {
                var teamCount = 0;
                if (ChildList != null && ChildList.Count > 0)
                {
                    // Example, where every account shopped within 70 hours and all team thresholds
                    // are 2 or more: each leaf has team 0, their parent A has 2 + 0 + 0 = 2, and a
                    // root whose only child is A has 1 + 2 = 3. A Guest child is not counted
                    // itself, but its own team still adds through the Sum.
                    teamCount = PushCount + ChildList.Sum(i => i.TeamCount);
                    if (TeamUserCount != teamCount)
                    {
                        TeamUserCount = teamCount;
                        IsChangedTeamUser = true;
                    }

                    return teamCount;
                }
                else
                {
                    if (TeamUserCount != teamCount)
                    {
                        TeamUserCount = teamCount;
                        IsChangedTeamUser = true;
                    }

                    return 0;
                }
            }
        }

        [Ignore]
        public List<AccountLevelInfo> ChildList { get; set;}

        [Ignore]
        public int SilverMedalTeamMember { get; set; }

        [Ignore]
        public int SilverMedalPushMember { get; set; }

        [Ignore]
        public int GoldMedalTeamMember { get; set; }

        [Ignore]
        public int GoldMedalPushMember { get; set; }

        [Ignore]
        public int PartnerTeamMember { get; set; }

        [Ignore]
        public int PartnerPushMember { get; set; }
    }
}
