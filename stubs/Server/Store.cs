// Stand-in for the shop's backend server (not part of the project's code): in-memory state, the seed catalogue and the shop's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelviDor.Data;
using WelviDor.Data.Model;

namespace WelviDor.Server
{
    public class Cfg
    {
        public decimal RegisterRedPacket, SignRedPacketMin, SignRedPacketMax, RecommendRedPacketMin, RecommendRedPacketMax, ParentCommissionRate;
        public int StartScroll, WithdrawalFromHour, WithdrawalToHour, ShipAfterSeconds, PayPasswordTries, SmsValidMinutes;
        public string AlipayAppId, WxAppId, WxMchId, WxKey;
    }

    public class SeedProduct : ProductInfo
    {
        public int DaysAgo;
        public List<string> Images = new List<string>();
        public Dictionary<string, List<string>> Params = new Dictionary<string, List<string>>();
        [JsonIgnore] public List<ProductParamItemInfo> ParamItems = new List<ProductParamItemInfo>();
    }

    public class SeedBanner
    {
        public int BannerId, ReadNumber, Sort, DaysAgo;
        public string ChannelKey, PositionKey, Title, Content, Url, Target;
        public BannerTargetType TargetType;
        public DefaultDisplay IsDefaultDisplay;
        public DateTime StartDate { get; set; }
    }

    public class SeedRecommend
    {
        public int RecommendId, ProductId, Sort;
        public string ChannelKey, PositionKey, Title, RecommendImg;
        public DefaultDisplay IsDefaultDisplay;
    }

    public class SeedChip : ChipDetailInfo
    {
        public int StartDay;
        public double StartHour, EndHour;
    }

    public class SeedComment
    {
        public int ProductId, DaysAgo;
        public string Mobile, Content;
        public List<string> Sources = new List<string>();
    }

    public class SeedRegion
    {
        public string Province, City;
        public List<string> Areas = new List<string>();
    }

    public class Seed
    {
        public Cfg Config;
        public List<ProductTypeInfo> Categories;
        public List<SeedProduct> Products;
        public List<SeedChip> Chips;
        public List<SeedBanner> Banners;
        public List<SeedRecommend> Recommends;
        public List<PositionView> Positions;
        public List<SeedComment> Comments;
        public List<SeedRegion> Regions;
    }

    /// <summary>An account with what the server keeps for it.</summary>
    public class Acc : AccountInfo
    {
        public string Token { get; set; }
        public string TimeStamp { get; set; }
        [JsonIgnore] public int PayTries;
        [JsonIgnore] public DateTime PayVerifiedUntil;
        [JsonIgnore] public DateTime LastSignDate;
        [JsonIgnore] public List<AddressInfo> Addresses = new List<AddressInfo>();
        [JsonIgnore] public List<AlipayInfo> Alipays = new List<AlipayInfo>();
        [JsonIgnore] public List<AccountBankInfo> Banks = new List<AccountBankInfo>();
        [JsonIgnore] public List<CartGoodsModel> Cart = new List<CartGoodsModel>();
        [JsonIgnore] public List<NotifyInfo> Notes = new List<NotifyInfo>();
        [JsonIgnore] public List<AccountAmountLogInfo> Logs = new List<AccountAmountLogInfo>();
        [JsonIgnore] public List<RedPacketInfo> RedPackets = new List<RedPacketInfo>();
        [JsonIgnore] public List<WithdrawalInfo> Withdrawals = new List<WithdrawalInfo>();
        [JsonIgnore] public List<ProductCollectInfo> Collects = new List<ProductCollectInfo>();
    }

    public class Store
    {
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd'T'HH:mm:ss" };
        static readonly JsonSerializer Ser = JsonSerializer.Create(JsonSettings);

        /// <summary>Copies the same-named members of one contract type into another.</summary>
        public static T Map<T>(object o) => JObject.FromObject(o, Ser).ToObject<T>(Ser);

        public readonly Cfg Cfg;
        public readonly Seed Seed;
        public readonly string BaseUrl;
        public readonly List<ThirdCityInfo> Cities = new List<ThirdCityInfo>();
        public readonly List<Acc> Accounts = new List<Acc>();
        public readonly List<OrderModel> Orders = new List<OrderModel>();
        public readonly List<ProductCommentDataModel> Comments = new List<ProductCommentDataModel>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, (string Code, DateTime Sent)> sms = new Dictionary<string, (string, DateTime)>();
        public readonly Random Rnd = new Random();
        public readonly RSA AlipayKey = RSA.Create(2048);
        int lastId = 1000;

        public Store(string seedFile, string baseUrl)
        {
            BaseUrl = baseUrl;
            Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile), JsonSettings);
            Cfg = Seed.Config;
            var today = DateTime.Today;
            foreach (var p in Seed.Products)
            {
                p.CreateDate = today.AddDays(-p.DaysAgo).AddHours(9);
                p.Status = StatusEnum.Enable;
                int n = 0;
                foreach (var g in p.Params)
                    foreach (var v in g.Value)
                        p.ParamItems.Add(new ProductParamItemInfo { ProductParamItemId = p.ProductId * 100 + ++n, ProductId = p.ProductId, ParamItemId = p.ProductId * 100 + n, Name = g.Key, Value = v });
            }
            foreach (var b in Seed.Banners)
            {
                b.StartDate = today.AddDays(-b.DaysAgo).AddHours(8);
                b.Content = b.Content ?? "";
                if (b.Target != null && b.Target.StartsWith("/")) b.Target = baseUrl + b.Target;
            }
            foreach (var c in Seed.Chips)
            {
                c.StartDate = today.AddDays(c.StartDay).AddHours(c.StartHour);
                c.EndDate = today.AddDays(c.StartDay).AddHours(c.EndHour);
            }
            foreach (var r in Seed.Regions)
                foreach (var a in r.Areas)
                    Cities.Add(new ThirdCityInfo { ThirdCityId = Cities.Count + 1, Province = r.Province, City = r.City, Area = a });
            foreach (var c in Seed.Comments)
                Comments.Add(new ProductCommentDataModel
                {
                    ProductComment = new ProductCommentView { ProductCommentId = NextId(), ProductId = c.ProductId, Content = c.Content, Mobile = c.Mobile, CreateDate = today.AddDays(-c.DaysAgo).AddHours(12) },
                    ProductCommentSourceList = c.Sources.Select(s => new ProductCommentSourceInfo { ProductCommentSourceId = NextId(), Source = s, Status = StatusEnum.Enable }).ToList()
                });
        }

        public int NextId() => ++lastId;

        public static string Hash(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("WelviDor:" + (s ?? "")))).ToLowerInvariant();

        public static bool IsMobile(string s) => s != null && s.Length == 11 && s[0] == '1' && s.All(char.IsDigit);

        public static string Mask(string m) => m != null && m.Length == 11 ? m.Substring(0, 3) + "****" + m.Substring(7) : m;

        public string Code(int digits) => string.Concat(Enumerable.Range(0, digits).Select(_ => (char)('0' + Rnd.Next(10))));

        public decimal RandomAmount(decimal min, decimal max) => Math.Round(min + (max - min) * (decimal)Rnd.NextDouble(), 2);

        /// <summary>The account that the Authorization header "SysStore{AccountId} {Token}{TimeStamp}" names, or null.</summary>
        public Acc Auth(string header)
        {
            if (!AuthenticationHeaderValue.TryParse(header, out var h) || !h.Scheme.StartsWith("SysStore", StringComparison.OrdinalIgnoreCase)
                || !int.TryParse(h.Scheme.Substring(8), out var id))
                return null;
            var a = Accounts.FirstOrDefault(x => x.AccountId == id);
            return a != null && a.Token != null && h.Parameter == a.Token + a.TimeStamp ? a : null;
        }

        // ---- SMS codes (the gateway is the console) ----

        public string SendSms(string mobile)
        {
            if (!IsMobile(mobile)) return "手机号格式不正确";
            var code = Code(6);
            sms[mobile] = (code, DateTime.Now);
            Console.WriteLine($"[sms] {mobile} {code}");
            return null;
        }

        /// <summary>Checks and uses up the code last sent to the phone; returns an error or null.</summary>
        public string UseSms(string mobile, string code)
        {
            if (string.IsNullOrEmpty(code)) return "验证码不能为空";
            if (mobile == null || !sms.TryGetValue(mobile, out var s) || s.Code == null || s.Code != code.Trim()) return "验证码错误";
            if ((DateTime.Now - s.Sent).TotalMinutes > Cfg.SmsValidMinutes) return "验证码已过期，请重新获取";
            sms[mobile] = (null, s.Sent);
            return null;
        }

        // ---- accounts, team, money ----

        public Acc Register(string nickName, string mobile, string password, int parentId)
        {
            var a = new Acc
            {
                AccountId = NextId(), AccountName = mobile, Mobile = mobile, UserName = nickName, Password = Hash(password),
                ParentId = Accounts.Any(x => x.AccountId == parentId) ? parentId : 0, Status = StatusEnum.Enable,
                Level = AccountLevel.Guest, Scroll = Cfg.StartScroll, RecommendCode = "", CreateDate = DateTime.Now
            };
            Accounts.Add(a);
            Notify(a, NotifyType.System, $"欢迎加入示例购物，{nickName}！");
            if (Cfg.RegisterRedPacket > 0)
            {
                a.IsReceiveRegisterRedPacket = true;
                Credit(a, Cfg.RegisterRedPacket, AmountType.SignRedPacket, "注册红包", 0, 0, OrderType.Other);
            }
            var parent = Accounts.FirstOrDefault(x => x.AccountId == a.ParentId);
            if (parent != null)
                Notify(parent, NotifyType.System, $"好友{Mask(mobile)}通过您的邀请注册，可拆推荐红包");
            return a;
        }

        public List<Acc> Team(Acc a, int level)
        {
            var ids = new HashSet<int> { a.AccountId };
            List<Acc> list = null;
            for (int i = 0; i < level; i++)
            {
                list = Accounts.Where(x => ids.Contains(x.ParentId)).ToList();
                ids = list.Select(x => x.AccountId).ToHashSet();
            }
            return list;
        }

        public AccountProfileInfo Profile(Acc a)
        {
            var p = Map<AccountProfileInfo>(a);
            p.ParentAccountName = Accounts.FirstOrDefault(x => x.AccountId == a.ParentId)?.UserName;
            p.PushUserCount = Team(a, 1).Count;
            p.TeamUserCount = p.PushUserCount + Team(a, 2).Count + Team(a, 3).Count;
            return p;
        }

        /// <summary>Moves money in (positive) or out (negative) of the wallet balance (Commision) and logs it.</summary>
        public void Credit(Acc a, decimal amount, AmountType type, string remark, int orderId, int fromId, OrderType orderType)
        {
            a.Commision += amount;
            if (type == AmountType.ShopCommission && amount > 0) a.ShopCommision += amount;
            if (type == AmountType.ChipCommission && amount > 0) a.ChipCommision += amount;
            if (amount < 0) a.OutAmount -= amount;
            a.Logs.Add(new AccountAmountLogInfo
            {
                AccountAmountLogId = NextId(), AccountId = a.AccountId, Amount = Math.Abs(amount), AmountType = type, OldCommision = a.Commision - amount,
                Type = amount >= 0 ? OperationType.OperationIn : OperationType.OperationOut, OrderId = orderId, OrderType = orderType,
                FromAccountId = fromId, Remark = remark, CreateAccountId = a.AccountId, CreateDate = DateTime.Now
            });
        }

        public void Notify(Acc a, NotifyType type, string content) =>
            a.Notes.Add(new NotifyInfo { NotifyId = NextId(), NotifyType = type, Content = content, IsRead = false, CreateDate = DateTime.Now });

        /// <summary>Pay password: wrong tries freeze it ("-3"); a right one lets the next payment or withdrawal through for 5 minutes.</summary>
        public (string Code, string Message) CheckPayPassword(Acc a, string pwd)
        {
            if (string.IsNullOrEmpty(a.PayPassword)) return ("-3", "请先设置支付密码");
            if (a.PayTries >= Cfg.PayPasswordTries) return ("-3", "支付密码错误次数过多，已冻结，请重置支付密码");
            if (a.PayPassword != Hash(pwd))
            {
                a.PayTries++;
                return a.PayTries >= Cfg.PayPasswordTries ? ("-3", "支付密码错误次数过多，已冻结，请重置支付密码")
                    : ("1", $"支付密码错误，还可尝试{Cfg.PayPasswordTries - a.PayTries}次");
            }
            a.PayTries = 0;
            a.PayVerifiedUntil = DateTime.Now.AddMinutes(5);
            return ("0", null);
        }

        public bool UsePayVerification(Acc a)
        {
            var ok = a.PayVerifiedUntil > DateTime.Now;
            a.PayVerifiedUntil = DateTime.MinValue;
            return ok;
        }

        // ---- catalogue ----

        public SeedProduct Product(int id) => Seed.Products.FirstOrDefault(p => p.ProductId == id);

        public ProductTypeInfo Category(int id) => Seed.Categories.FirstOrDefault(c => c.ProductTypeId == id);

        public ProductSimpleView Simple(SeedProduct p)
        {
            var v = Map<ProductSimpleView>(p);
            var t = Category(p.ProductTypeId);
            v.ProductTypeName = t?.Name;
            v.ParentTypeName = t == null ? null : Category(t.ParentId)?.Name;
            return v;
        }

        public ChipDetailView ChipView(SeedChip c)
        {
            var v = Map<ChipDetailView>(c);
            var p = Product(c.ProductId);
            v.ProductName = p?.Title ?? "";
            v.Price = p?.Price ?? 0;
            v.Code = p?.Code;
            v.ProductImg = p?.Img;
            v.Img = string.IsNullOrEmpty(c.Img) ? p?.Img : c.Img;
            v.Type = ProductType.ChipProduct;
            return v;
        }

        public AddressView AddressView(AddressInfo a)
        {
            var v = Map<AddressView>(a);
            var c = Cities.FirstOrDefault(x => x.ThirdCityId == a.ThirdCityId);
            v.Province = c?.Province;
            v.City = c?.City;
            v.Area = c?.Area;
            return v;
        }

        public static string ParamText(IEnumerable<CartProductParamModel> ps) =>
            ps == null ? "" : string.Join(";", ps.OrderBy(p => p.Name).Select(p => p.Name + ":" + p.Value));

        /// <summary>Checks the chosen parameters: one known value per parameter name of the product; returns an error or null.</summary>
        public string CheckParams(SeedProduct p, List<CartProductParamModel> chosen)
        {
            chosen = chosen ?? new List<CartProductParamModel>();
            foreach (var c in chosen)
                if (!p.ParamItems.Any(i => i.ProductParamItemId == c.ParamItemId || (i.Name == c.Name && i.Value == c.Value)))
                    return $"{p.Title}：产品属性{c.Name}:{c.Value}不存在";
            foreach (var name in p.Params.Keys)
                if (chosen.Count(c => c.Name == name) != 1)
                    return $"{p.Title}：请先选择产品属性（{name}）";
            return null;
        }

        // ---- orders ----

        /// <summary>The warehouse ships a paid order some seconds after payment (no admin here); chip figures are the live ones.</summary>
        public OrderModel Ship(OrderModel o)
        {
            var x = o.Order;
            var chip = Seed.Chips.FirstOrDefault(c => c.ChipDetailId == x.ChipDetailId);
            if (chip != null) o.ChipDetail = Map<ChipDetailInfo>(chip);
            if (x.TradeStatus == OrderTradeStatus.PreSend && (DateTime.Now - x.PayDate).TotalSeconds >= Cfg.ShipAfterSeconds)
            {
                x.TradeStatus = OrderTradeStatus.Send;
                x.ExpressCompany = "示例快递";
                x.TripCode = "SF" + x.OrderCode;
                foreach (var i in o.ItemList) { i.Status = OrderItemStatus.Send; i.TripCode = x.TripCode; }
                var a = Accounts.FirstOrDefault(y => y.AccountId == x.CreateAccountId);
                if (a != null) Notify(a, NotifyType.Logistics, $"您的订单{x.OrderCode}已发货，{x.ExpressCompany} {x.TripCode}");
            }
            return o;
        }

        public IEnumerable<OrderModel> OrdersOf(Acc a) => Orders.Where(o => o.Order.CreateAccountId == a.AccountId).Select(Ship);

        public OrderModel FindOrder(Acc a, string code, int id = 0) =>
            OrdersOf(a).FirstOrDefault(o => id > 0 ? o.Order.OrderId == id : string.Equals(o.Order.OrderCode, code, StringComparison.OrdinalIgnoreCase));

        /// <summary>Marks an unpaid order paid; stock, sales, the buyer's level, the inviter's commission and chip results follow.</summary>
        public void Paid(Acc a, OrderModel o, PayType payType)
        {
            var x = o.Order;
            x.PayType = payType;
            x.PayStatus = PayStatus.Payment;
            x.PayDate = DateTime.Now;
            x.TradeStatus = OrderTradeStatus.PreSend;
            foreach (var i in o.ItemList)
            {
                i.Status = OrderItemStatus.PreSend;
                var p = Product(i.ProductId);
                if (p != null) { p.SalesCount += i.Qty; p.Qty -= i.Qty; }
            }
            if (a.Level == AccountLevel.Guest) a.Level = AccountLevel.Ordinary;
            a.LastShopingDate = DateTime.Now;
            Notify(a, NotifyType.Order, $"订单{x.OrderCode}支付成功，金额{x.TotalFee:0.00}元");
            bool earns = true;
            if (x.Type == OrderType.Chip)
            {
                var chip = Seed.Chips.FirstOrDefault(c => c.ChipDetailId == x.ChipDetailId);
                a.ChipOrderCount++;
                a.LastChipDate = DateTime.Now;
                if (chip != null) chip.ChipUserCount++;
                if (chip != null && chip.ChipSuccessCount < chip.ChipCount)
                {
                    chip.ChipSuccessCount++;
                    x.IsChipSuccess = true;
                    x.OrderChipStatus = OrderChipStatus.ChipSuccess;
                    Notify(a, NotifyType.Order, $"恭喜，订单{x.OrderCode}认购成功");
                }
                else
                {
                    earns = false;
                    x.IsChipSuccess = false;
                    x.OrderChipStatus = OrderChipStatus.FullRefund;
                    x.PayStatus = PayStatus.Refund;
                    x.TradeStatus = OrderTradeStatus.Cancel;
                    foreach (var i in o.ItemList) i.Status = OrderItemStatus.Cancel;
                    if (payType == PayType.ScrollPay) a.Scroll++;
                    else Credit(a, x.TotalFee, AmountType.Refund, $"订单{x.OrderCode}未获得认购资格，全额退款", x.OrderId, 0, x.Type);
                    Notify(a, NotifyType.Refund, $"订单{x.OrderCode}未获得认购资格，已全额退款");
                }
            }
            var parent = Accounts.FirstOrDefault(y => y.AccountId == a.ParentId);
            var fee = Math.Round(x.TotalFee * Cfg.ParentCommissionRate, 2);
            if (earns && parent != null && fee > 0 && payType != PayType.ScrollPay)
            {
                var chip = x.Type == OrderType.Chip;
                Credit(parent, fee, chip ? AmountType.ChipCommission : AmountType.ShopCommission, $"好友{Mask(a.Mobile)}{(chip ? "认购" : "购物")}佣金", x.OrderId, a.AccountId, x.Type);
                Notify(parent, NotifyType.Commision, $"好友{Mask(a.Mobile)}下单，您获得佣金{fee:0.00}元");
                x.CommisionStatus = OrderCommisionStatus.Processed;
            }
        }

        // ---- lists ----

        /// <summary>Sorts by the query's Sorts (keys are property names); unknown keys are ignored.</summary>
        public static IEnumerable<T> Sort<T>(IEnumerable<T> src, List<SortInfo> sorts)
        {
            IOrderedEnumerable<T> o = null;
            foreach (var s in sorts ?? new List<SortInfo>())
            {
                var p = typeof(T).GetProperty(s.Key ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null) continue;
                Func<T, object> k = x => p.GetValue(x);
                bool asc = s.Sort == SortEnum.ASC;
                o = o == null ? (asc ? src.OrderBy(k) : src.OrderByDescending(k)) : (asc ? o.ThenBy(k) : o.ThenByDescending(k));
            }
            return (IEnumerable<T>)o ?? src;
        }

        /// <summary>Applies Page{Page (1-based), Size}; past the end the list is empty.</summary>
        public static List<T> Page<T>(IEnumerable<T> src, QueryBase q, out int count)
        {
            var l = src.ToList();
            count = l.Count;
            if (q?.Page == null || q.Page.Size <= 0) return l;
            return l.Skip((Math.Max(1, q.Page.Page) - 1) * q.Page.Size).Take(q.Page.Size).ToList();
        }
    }
}
