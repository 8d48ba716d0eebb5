// Stand-in for the shop's backend server (not part of the project's code): account, team, wallet, withdrawal, red packet and notice endpoints.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using WelviDor.Data;
using WelviDor.Data.Model;
using static WelviDor.Server.R;

namespace WelviDor.Server
{
    public static partial class Endpoints
    {
        public static void MapAccount(Api api, Store s)
        {
            // ---- AccountDefault (no login) ----
            api.Map("AccountDefault/VerificationCode", false, r =>
            {
                var err = s.SendSms(r.Get<VerificationCodePost>().Mobile);
                return err == null ? Ok("") : Fail(err, "");
            });
            api.Map("AccountDefault/Register", false, r =>
            {
                var q = r.Get<AccountRegisterPost>();
                if (string.IsNullOrWhiteSpace(q.UserName)) return Fail("昵称不能为空");
                if (!Store.IsMobile(q.Phone)) return Fail("手机号格式不正确");
                if (string.IsNullOrEmpty(q.Password)) return Fail("密码不能为空");
                if (q.Password != q.NewPassword) return Fail("两次密码输入不一致");
                if (s.Accounts.Any(a => a.Mobile == q.Phone)) return Fail("该手机号已注册");
                var err = s.UseSms(q.Phone, q.VerificationCode);
                if (err != null) return Fail(err);
                // The invite web page (/Invite/{id}) adds ParentId to the same request.
                var parentId = (int?)JObject.Parse(r.Body)["ParentId"] ?? 0;
                var acc = s.Register(q.UserName.Trim(), q.Phone, q.Password, parentId);
                return Ok(new SSCustomer { AccountId = acc.AccountId, Name = acc.AccountName, NickName = acc.UserName, Img = acc.Picture });
            });
            Func<Req, ServiceResult<object>> lost = r =>
            {
                var q = r.Get<AccountLostPasswordPost>();
                var acc = s.Accounts.FirstOrDefault(a => a.Mobile == q.Mobile);
                if (acc == null) return Fail("该手机号未注册", 0);
                if (string.IsNullOrEmpty(q.Password)) return Fail("密码不能为空", 0);
                if (q.Password != q.NewPassword) return Fail("两次密码输入不一致", 0);
                var err = s.UseSms(q.Mobile, q.VerificationCode);
                if (err != null) return Fail(err, 0);
                acc.Password = Store.Hash(q.Password);
                acc.Token = null;
                return Ok(acc.AccountId);
            };
            api.Map("Account/LostPassword", false, lost);
            api.Map("AccountDefault/LostPassword", false, lost);

            // ---- Account ----
            api.Map("Account/Login", false, r =>
            {
                var q = r.Get<LoginPost>();
                var acc = s.Accounts.FirstOrDefault(a => a.Mobile == q.Name || a.AccountName == q.Name);
                if (acc == null || acc.Password != Store.Hash(q.Password)) return Fail("用户名或密码错误");
                if (acc.Status != StatusEnum.Enable) return Fail("账户已被禁用");
                acc.Token = Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();
                acc.TimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                return Ok(new SSCustomer { AccountId = acc.AccountId, Name = acc.AccountName, NickName = acc.UserName, Img = acc.Picture, Token = acc.Token, TimeStamp = acc.TimeStamp });
            });
            api.Map("Account/GetProfile", true, r => Ok(s.Profile(r.User)));
            api.Map("Account/GetAccountInfo", true, r =>
            {
                var v = Store.Map<AccountSimpleInfo>(r.User);
                v.TeamUserCount = s.Profile(r.User).TeamUserCount;
                return Ok(v);
            });
            api.Map("Account/UploadPicture", true, r =>
            {
                if (r.Raw.Length == 0) return Fail("请选择图片", "");
                var key = $"avatar/{r.User.AccountId}/{Guid.NewGuid():N}{(Program.ContentType("", r.Raw) == "image/png" ? ".png" : ".jpg")}";
                s.Files[key] = r.Raw;
                r.User.Picture = key;
                return Ok(key);
            });
            foreach (var (name, level) in new[] { ("Mfirst", 1), ("MSecond", 2), ("MThird", 3) })
                api.Map("Account/TeamUser" + name, true, r =>
                {
                    var q = r.Raw.Length == 0 ? null : r.Get<QueryBase>();
                    var list = Store.Page(s.Team(r.User, level).OrderByDescending(a => a.CreateDate).Select(a => new AccountProfileInfo
                    {
                        AccountId = a.AccountId, ParentId = a.ParentId, AccountName = a.AccountName, UserName = a.UserName, Mobile = a.Mobile, Picture = a.Picture, Level = a.Level, CreateDate = a.CreateDate
                    }), q, out var n);
                    return Ok(list, n);
                });
            api.Map("Account/TeamUserStatistics", true, r =>
            {
                var t = r.Get<AccountUserStatisticsQuery>().Type;
                var now = DateTime.Now;
                var from = t == TimeType.Day ? now.Date : t == TimeType.Week ? now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7))
                    : t == TimeType.Month ? new DateTime(now.Year, now.Month, 1) : new DateTime(now.Year, 1, 1);
                return Ok(new AccountModel
                {
                    AccountId = r.User.AccountId, Mfirst = s.Team(r.User, 1).Count(a => a.CreateDate >= from),
                    Msecond = s.Team(r.User, 2).Count(a => a.CreateDate >= from), Mthird = s.Team(r.User, 3).Count(a => a.CreateDate >= from)
                });
            });
            api.Map("Account/TeamUserMStatistics", true, r => Ok(new AccountModel
            {
                AccountId = r.User.AccountId, Mfirst = s.Team(r.User, 1).Count, Msecond = s.Team(r.User, 2).Count, Mthird = s.Team(r.User, 3).Count
            }));
            api.Map("Account/UpdatePassword", true, r =>
            {
                var q = r.Get<AccountUpdatePasswordPost>();
                if (r.User.Password != Store.Hash(q.Password)) return Fail("原密码错误", 0);
                if (string.IsNullOrEmpty(q.NewPassword)) return Fail("新密码不能为空", 0);
                r.User.Password = Store.Hash(q.NewPassword);
                return Ok(r.User.AccountId);
            });
            api.Map("Account/UpdateUserName", true, r =>
            {
                var name = r.Get<AccountUpdateUserNamePost>().UserName?.Trim();
                if (string.IsNullOrEmpty(name)) return Fail("昵称不能为空", 0);
                if (name.Length > 20) return Fail("昵称不能超过20个字", 0);
                r.User.UserName = name;
                return Ok(r.User.AccountId);
            });
            api.Map("Account/GetPoster", true, r =>
            {
                var id = r.QInt("content");
                var acc = s.Accounts.FirstOrDefault(a => a.AccountId == id) ?? r.User;
                var link = $"{s.BaseUrl}/Invite/{acc.AccountId}";
                var key = $"poster/{acc.AccountId}.svg";
                s.Files[key] = Encoding.UTF8.GetBytes($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"600\" height=\"900\"><rect width=\"600\" height=\"900\" fill=\"#e4393c\"/>"
                    + $"<text x=\"300\" y=\"300\" fill=\"#fff\" font-size=\"40\" text-anchor=\"middle\">{System.Net.WebUtility.HtmlEncode(acc.UserName)} 邀请您加入示例购物</text>"
                    + $"<text x=\"300\" y=\"600\" fill=\"#fff\" font-size=\"22\" text-anchor=\"middle\">{link}</text></svg>");
                return Ok(key);
            });
            api.Map("Account/IsExistPayPassword", true, r =>
                string.IsNullOrEmpty(r.User.PayPassword) ? Fail("请先设置支付密码", 0, "-3") : Ok(1));
            api.Map("Account/CheckPayPassword", true, r =>
            {
                var (code, msg) = s.CheckPayPassword(r.User, r.Get<AccountCheckPayPasswordPost>().PayPassword);
                return code == "0" ? Ok(1) : Fail(msg, 0, code);
            });
            api.Map("Account/UpdatePayPassword", true, r =>
            {
                var q = r.Get<AccountUpdatePayPasswordPost>();
                if (q.Mobile != r.User.Mobile) return Fail("手机号与当前账户不一致", 0);
                if (string.IsNullOrEmpty(q.Password)) return Fail("支付密码不能为空", 0);
                if (q.Password != q.NewPassword) return Fail("两次密码输入不一致", 0);
                var err = s.UseSms(q.Mobile, q.VerificationCode);
                if (err != null) return Fail(err, 0);
                r.User.PayPassword = Store.Hash(q.Password);
                r.User.PayTries = 0;
                return Ok(r.User.AccountId);
            });

            // ---- wallet log ----
            api.Map("AccountAmountLog/GetByUser", true, r =>
            {
                var q = r.Get<AccountAmountLogQuery>();
                var src = r.User.Logs.Where(l => (q.AmountType == null || l.AmountType == q.AmountType) && (q.OperationType == null || l.Type == q.OperationType))
                    .OrderByDescending(l => l.CreateDate).ThenByDescending(l => l.AccountAmountLogId);
                var list = Store.Page(src, q, out var n).Select(l =>
                {
                    var v = Store.Map<AccountAmountLogView>(l);
                    v.AccountName = r.User.AccountName;
                    v.Mobile = r.User.Mobile;
                    v.FormAccountMobile = Store.Mask(s.Accounts.FirstOrDefault(a => a.AccountId == l.FromAccountId)?.Mobile) ?? "";
                    return v;
                }).ToList();
                return Ok(list, n);
            });

            // ---- payout accounts ----
            api.Map("AccountBank/GetAccountBank", true, r =>
                Ok(Store.Page(r.User.Banks.OrderByDescending(b => b.CreateDate), r.Get<AccountBankQuery>(), out var n), n));
            api.Map("AccountBank/Save", true, r =>
            {
                var q = r.Get<AccountBankPost>();
                var code = (q.BankCode ?? "").Replace(" ", "");
                if (string.IsNullOrWhiteSpace(q.UserName)) return Fail("持卡人不能为空", 0);
                if (string.IsNullOrWhiteSpace(q.BankName)) return Fail("开户行不能为空", 0);
                if (code.Length < 12 || code.Length > 19 || !code.All(char.IsDigit)) return Fail("银行卡号格式不正确", 0);
                var b = q.AccountBankId == 0 ? new AccountBankInfo { AccountBankId = s.NextId(), CreateAccountId = r.User.AccountId, Status = StatusEnum.Enable }
                    : r.User.Banks.FirstOrDefault(x => x.AccountBankId == q.AccountBankId);
                if (b == null) return Fail("银行卡不存在", 0);
                if (q.AccountBankId == 0) r.User.Banks.Add(b);
                b.UserName = q.UserName.Trim();
                b.BankName = q.BankName.Trim();
                b.BankCode = code;
                b.Remark = q.Remark;
                return Ok(b.AccountBankId);
            });
            api.Map("AccountBank/Delete", true, r =>
                r.User.Banks.RemoveAll(b => b.AccountBankId == r.QInt("id")) > 0 ? Ok(r.QInt("id")) : Fail("银行卡不存在", 0));
            api.Map("Alipay/GetAlipay", true, r =>
                Ok(Store.Page(r.User.Alipays.OrderByDescending(b => b.CreateDate), r.Get<AccountBankQuery>(), out var n), n));
            api.Map("Alipay/Save", true, r =>
            {
                var q = r.Get<AlipayPost>();
                var code = (q.AlipayCode ?? "").Trim();
                if (string.IsNullOrWhiteSpace(q.UserName)) return Fail("真实姓名不能为空", 0);
                if (!Store.IsMobile(code) && !(code.Contains("@") && code.Contains("."))) return Fail("支付宝账号应为手机号或邮箱", 0);
                var b = q.AlipayId == 0 ? new AlipayInfo { AlipayId = s.NextId(), CreateAccountId = r.User.AccountId, Status = StatusEnum.Enable }
                    : r.User.Alipays.FirstOrDefault(x => x.AlipayId == q.AlipayId);
                if (b == null) return Fail("支付宝账号不存在", 0);
                if (q.AlipayId == 0) r.User.Alipays.Add(b);
                b.UserName = q.UserName.Trim();
                b.AlipayCode = code;
                b.Remark = q.Remark;
                return Ok(b.AlipayId);
            });
            api.Map("Alipay/Delete", true, r =>
                r.User.Alipays.RemoveAll(b => b.AlipayId == r.QInt("id")) > 0 ? Ok(r.QInt("id")) : Fail("支付宝账号不存在", 0));

            // ---- withdrawal ----
            api.Map("Withdrawal/GetByUser", true, r =>
            {
                var list = Store.Page(r.User.Withdrawals.OrderByDescending(w => w.CreateDate), r.Get<WithdrawalQuery>(), out var n).Select(w =>
                {
                    var v = Store.Map<WithdrawalView>(w);
                    v.AccountName = r.User.AccountName;
                    v.UserName = r.User.UserName;
                    return v;
                }).ToList();
                return Ok(list, n);
            });
            api.Map("Withdrawal/Save", true, r =>
            {
                var q = r.Get<WithdrawalPost>();
                var a = r.User;
                if (!s.UsePayVerification(a)) return Fail("请先验证支付密码", 0);
                if (a.Commision < 10) return Fail("您的余额不足10元", 0);
                if (q.Amount < 10 || q.Amount % 10 != 0) return Fail("提现金额只能为10的倍数", 0);
                if (q.Amount > a.Commision) return Fail("您的提现金额大于您的钱包余额", 0);
                var h = DateTime.Now.Hour;
                if (h < s.Cfg.WithdrawalFromHour || h >= s.Cfg.WithdrawalToHour)
                    return Fail($"提现时间为{s.Cfg.WithdrawalFromHour}点到{s.Cfg.WithdrawalToHour}点，请在此时间申请提现", 0);
                var w = new WithdrawalInfo { WithdrawalId = s.NextId(), WithdrawalType = q.WithdrawalType, Amount = q.Amount, Status = WithdrawalAuditingStatus.Auditing, CreateAccountId = a.AccountId, CreateDate = DateTime.Now };
                if (q.WithdrawalType == WithdrawalType.Bank)
                {
                    var b = a.Banks.FirstOrDefault(x => x.AccountBankId == q.ChooseModelId);
                    if (b == null) return Fail("请选择需要提现的银行卡", 0);
                    (w.BankName, w.PayeeAccount, w.PayeeRealName) = (b.BankName, b.BankCode, b.UserName);
                }
                else
                {
                    var b = a.Alipays.FirstOrDefault(x => x.AlipayId == q.ChooseModelId);
                    if (b == null) return Fail("请选择需要提现的支付宝账号", 0);
                    (w.BankName, w.PayeeAccount, w.PayeeRealName) = ("支付宝", b.AlipayCode, b.UserName);
                }
                w.Code = "TX" + DateTime.Now.ToString("yyyyMMddHHmmss") + s.Code(4);
                w.PayerShowName = "示例购物";
                a.Withdrawals.Add(w);
                s.Credit(a, -q.Amount, AmountType.Withdrawal, $"提现申请{w.Code}", 0, 0, OrderType.Other);
                s.Notify(a, NotifyType.Withdrawal, $"提现申请{w.Code}已提交，金额{q.Amount:0.00}元，等待审核");
                return Ok(w.WithdrawalId);
            });

            // ---- red packets ----
            api.Map("RedPacket/CheckReceive", true, r =>
            {
                var today = r.User.RedPackets.FirstOrDefault(p => p.RedPacketType == RedPacketType.SignRedPacket && p.ReceiveDate.Date == DateTime.Today);
                return today != null ? Fail("今天已经领取过签到红包", today.Amount) : Ok(0m);
            });
            api.Map("RedPacket/Save", true, r =>
            {
                var q = r.Get<RedPacketPost>();
                var a = r.User;
                decimal amount;
                int friendId = 0;
                if (q.RedPacketType == RedPacketType.SignRedPacket)
                {
                    if (a.RedPackets.Any(p => p.RedPacketType == RedPacketType.SignRedPacket && p.ReceiveDate.Date == DateTime.Today))
                        return Fail("今天已经领取过签到红包", 0m);
                    amount = s.RandomAmount(s.Cfg.SignRedPacketMin, s.Cfg.SignRedPacketMax);
                    a.SignRedPacket += amount;
                }
                else if (q.RedPacketType == RedPacketType.RecommendRedPacket)
                {
                    var friend = s.Team(a, 1).FirstOrDefault(x => x.AccountId == q.AccountId);
                    if (friend == null) return Fail("该用户不是您推荐的好友", 0m);
                    if (a.RedPackets.Any(p => p.RedPacketType == RedPacketType.RecommendRedPacket && p.PushAccountId == friend.AccountId))
                        return Fail("该好友的推荐红包已经拆过了", 0m);
                    amount = s.RandomAmount(s.Cfg.RecommendRedPacketMin, s.Cfg.RecommendRedPacketMax);
                    a.RecommendRedPacket += amount;
                    friendId = friend.AccountId;
                }
                else return Fail("红包类型不正确", 0m);
                a.RedPackets.Add(new RedPacketInfo
                {
                    RedPacketId = s.NextId(), RedPacketType = q.RedPacketType, AccountId = a.AccountId, PushAccountId = friendId, Amount = amount,
                    ReceiveDate = DateTime.Now, CreateDate = DateTime.Now, Status = StatusEnum.Enable, CreateAccountId = a.AccountId
                });
                s.Credit(a, amount, q.RedPacketType == RedPacketType.SignRedPacket ? AmountType.SignRedPacket : AmountType.RecommendRedPacket,
                    q.RedPacketType == RedPacketType.SignRedPacket ? "签到红包" : "推荐红包", 0, friendId, OrderType.Other);
                return Ok(amount);
            });
            api.Map("RedPacket/GetAccountRedPacketDetail", true, r =>
            {
                var q = r.Get<RedPacketQuery>();
                var src = r.User.RedPackets.Where(p => q.RedPacketType == null || p.RedPacketType == q.RedPacketType).OrderByDescending(p => p.ReceiveDate);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("RedPacket/GetAccountRedPacketModel", true, r =>
            {
                var src = s.Team(r.User, 1).OrderByDescending(f => f.CreateDate).Select(f =>
                {
                    var p = r.User.RedPackets.FirstOrDefault(x => x.RedPacketType == RedPacketType.RecommendRedPacket && x.PushAccountId == f.AccountId);
                    return new RedPacketModel { AccountId = f.AccountId, NickName = f.UserName, IsOpen = p != null, Amount = p?.Amount ?? 0 };
                });
                return Ok(Store.Page(src, r.Get<RedPacketQuery>(), out var n), n);
            });

            // ---- notices ----
            api.Map("Notify/GetByUser", true, r =>
                Ok(Store.Page(r.User.Notes.OrderByDescending(x => x.CreateDate).ThenByDescending(x => x.NotifyId), r.Get<WithdrawalQuery>(), out var n), n));
            api.Map("Notify/ReadNotify", true, r =>
            {
                var note = r.User.Notes.FirstOrDefault(x => x.NotifyId == r.QInt("id"));
                if (note == null) return Fail("消息不存在", 0);
                note.IsRead = true;
                return Ok(note.NotifyId);
            });
        }
    }
}
