/*
 * Tests core helpers that need no device: ApiAgent is run against a local HttpListener that echoes
 * each request, and value converters, string and enum extensions, and WrapLayout's child handling
 * are checked directly. CoreDbTests runs DbBaseSqlit against a temp SQLite file by swapping the
 * IDatabaseConnection registration in the process-wide DependencyService and restoring it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SQLite;
using WelviDor.Agent;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreBase.IDependencyService;
using WelviDor.Data;
using Xamarin.Forms;
using Xunit;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

namespace WelviDor.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// The echoed payload carries the request's method, Authorization header and raw body, so a
        /// test can see exactly what the agent sent.
        /// </summary>
        class Echo
        {
            public string Method { get; set; }
            public string Auth { get; set; }
            public string Body { get; set; }
        }

        // 127.0.0.1 上的小 HTTP 服务: /secure 回 401, 其余回显请求 (ServiceResult<Echo>)
        static HttpListener StartServer(out string root)
        {
            // Binding to port 0 lets the OS pick a free loopback port. The probe is stopped at
            // once so HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            root = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            // The background loop serves one request at a time while listening. GetContextAsync
            // throws once the listener is disposed, and the catch ends the loop.
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await listener.GetContextAsync(); } catch { return; }
                    // The body is read in full before replying, and it is empty for a GET.
                    var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    string json;
                    if (ctx.Request.Url.AbsolutePath == "/secure")
                    {
                        // /secure answers 401 with a JSON body, so callers get an error status
                        // even though the content still parses.
                        ctx.Response.StatusCode = 401;
                        json = "{\"Code\":\"401\",\"Message\":[\"no\"]}";
                    }
                    else
                    {
                        var echo = new Echo { Method = ctx.Request.HttpMethod, Auth = ctx.Request.Headers["Authorization"], Body = body };
                        json = Newtonsoft.Json.JsonConvert.SerializeObject(new ServiceResult<Echo> { Data = echo, Message = new List<string>() });
                    }
                    var bytes = Encoding.UTF8.GetBytes(json);
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
            return listener;
        }

        [Fact]
        public async Task ApiAgent_SendsJsonWithToken_And401Throws()
        {
            // Disposing the listener at the end stops the loop.
            using (var server = StartServer(out var root))
            {
                // An agent built without a token sends a GET with no Authorization header.
                var anonymous = new ApiAgent<ServiceResult<Echo>>().GetByJson(root + "WelviDor/Banner/Get");
                Assert.Equal("0", anonymous.Code);
                Assert.Equal("GET", anonymous.Data.Method);
                Assert.Null(anonymous.Data.Auth);

                // With a token and a scheme, the header is the second argument, a space, then the
                // first, as asserted below.
                var agent = new ApiAgent<ServiceResult<Echo>>("tok1559366400", "SysStore42");
                var posted = agent.PostByJson(root + "WelviDor/Cart/Get", new QueryBase { Token = "t" });
                Assert.Equal("POST", posted.Data.Method);
                Assert.Equal("SysStore42 tok1559366400", posted.Data.Auth);
                // The posted body is the QueryBase serialized as JSON.
                Assert.Equal("t", Newtonsoft.Json.Linq.JObject.Parse(posted.Data.Body)["Token"].ToString());

                // GetByJson turns the 401 into an exception whose message names the status.
                var ex = Assert.ThrowsAny<Exception>(() => agent.GetByJson(root + "secure"));
                Assert.True(ex.Message.IndexOf("401") > 0 || ex.Message.IndexOf("Unauthorized") > 0, ex.Message);

                // HttpContentPost returns the raw response without throwing on 401, and it sends
                // the content bytes unchanged.
                var response = agent.HttpContentPost(root + "secure", new ByteArrayContent(new byte[] { 1, 2 }));
                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
                var raw = agent.HttpContentPost(root + "WelviDor/Upload", new ByteArrayContent(new byte[] { 65, 66 }));
                // The two bytes 65 and 66 come back as the body text "AB".
                Assert.Contains("\"Body\":\"AB\"", await raw.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public void Converters_ApplyTheirRules()
        {
            var c = CultureInfo.InvariantCulture;
            // IsFalseConverter returns the negated bool.
            Assert.Equal(true, new IsFalseConverter().Convert(false, typeof(bool), null, c));
            Assert.Equal(false, new IsFalseConverter().Convert(true, typeof(bool), null, c));

            var date = new DateTime(2019, 6, 1, 8, 5, 0);
            // The parameter is a format string. With null it uses the long form, and a null value
            // gives "".
            Assert.Equal("08:05", new DateTimeConverter().Convert(date, typeof(string), "HH:mm", c));
            Assert.Equal("2019-06-01 08:05", new DateTimeConverter().Convert(date, typeof(string), null, c));
            Assert.Equal("", new DateTimeConverter().Convert(null, typeof(string), null, c));

            // The price gets a ¥ prefix and two decimals.
            Assert.Equal("¥12.50", new PriceConverter().Convert(12.5m, typeof(string), null, c));
            // Keeps the first three and last four digits and masks the middle four.
            Assert.Equal("138****5678", new MobileConverter().Convert("13812345678", typeof(string), null, c));

            var state = new Dictionary<string, bool> { ["Upgrade"] = true, ["MyTeam"] = false };
            var position = new PositionStateConverter();
            // The parameter is a key into the dictionary, and a missing key gives false.
            Assert.Equal(true, position.Convert(state, typeof(bool), "Upgrade", c));
            Assert.Equal(false, position.Convert(state, typeof(bool), "MyTeam", c));
            Assert.Equal(false, position.Convert(state, typeof(bool), "Test", c));
        }

        /// <summary>
        /// Sent has no attribute of its own but shares Send's value 30, and the test expects Send's
        /// description for it.
        /// </summary>
        enum Status
        {
            [Description("已发货")]
            Send = 30,
            Sent = Send,
        }

        [Fact]
        public void Extensions_PhoneDescriptionIntAndFilter()
        {
            // Valid means eleven digits starting with 1. Ten digits, a leading 2, or a letter all
            // fail.
            Assert.True("13800000000".IsMobilePhone());
            Assert.False("1380000000".IsMobilePhone());
            Assert.False("23800000000".IsMobilePhone());
            Assert.False("1380000000a".IsMobilePhone());

            Assert.Equal("已发货", Status.Sent.GetDescription());
            Assert.Equal(30, Status.Sent.ToInt());
            Assert.Equal(7, "7".ToInt());
            // A value that cannot be converted returns the given default, here 3.
            Assert.Equal(3, ((object)"x").ToInt(3));

            // Tags are stripped, the closing </p> becomes a newline, &nbsp; becomes a space and
            // &amp; becomes &.
            Assert.Equal("标题\n内容 & 更多", "<p>标题</p><div><b>内容</b>&nbsp;&amp; 更多</div>".Filter());
        }

        [Fact]
        public void WrapLayout_MakesOneChildPerItem_FollowsAdd_AndClicksWithItem()
        {
            var items = new ObservableCollection<string> { "a", "b" };
            object clicked = null;
            var layout = new WrapLayout
            {
                ItemTemplate = new DataTemplate(() => new Label()),
                ItemClick = new Command<string>(s => clicked = s),
                Column = 2,
                Spacing = 10,
                ToScreenSpacing = 20,
            };
            // Setting ItemsSource builds one child per item from ItemTemplate, with the item as
            // its BindingContext.
            layout.ItemsSource = items;
            Assert.Equal(2, layout.Children.Count);
            Assert.Equal("b", layout.Children[1].BindingContext);
            var display = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            // The child width is the screen width in device-independent units, minus
            // ToScreenSpacing 20 and one Spacing 10, divided by Column 2.
            Assert.Equal((display.Width / display.Density - 20 - 10) / 2, layout.Children[0].WidthRequest, 3);

            // Later collection changes are followed in place: an Add appends and an Insert at 0
            // prepends.
            items.Add("c");
            items.Insert(0, "z");
            Assert.Equal(new[] { "z", "a", "b", "c" }, layout.Children.Select(v => v.BindingContext));
            items.RemoveAt(1);
            Assert.Equal(new[] { "z", "b", "c" }, layout.Children.Select(v => v.BindingContext));

            // Each child's tap recognizer carries its own item as CommandParameter, which is
            // passed to ItemClick.
            var tap = (TapGestureRecognizer)layout.Children[2].GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
            Assert.Equal("c", clicked);
        }
    }

    // DependencyService is process-wide: this runs apart from the other tests that use it
    [Collection("Android")]
    public class CoreDbTests
    {
        /// <summary>
        /// Opens a new connection on the static Path for each call.
        /// </summary>
        class TestDatabaseConnection : IDatabaseConnection
        {
            public static string Path;
            public SQLiteConnection DbConnection() => new SQLiteConnection(Path);
        }

        [Fact]
        public void DbBase_SavesFindsAndDeletesCustomers()
        {
            // A unique temp file for each run.
            TestDatabaseConnection.Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"core-{Guid.NewGuid():N}.db3");
            // the app's own implementation (if a loaded part has one) is put back afterwards
            foreach (var name in typeof(CoreDbTests).Assembly.GetReferencedAssemblies())
                System.Reflection.Assembly.Load(name);
            // Captured after loading the referenced assemblies, so that it can be registered again
            // in finally.
            var previous = DependencyService.Get<IDatabaseConnection>();
            // The registration is process-wide, which is why this class shares the non-parallel
            // "Android" collection.
            DependencyService.Register<IDatabaseConnection, TestDatabaseConnection>();
            try
            {
                var db = new DbBaseSqlit<Customer>();
                // Saving a new row returns its id, which is positive.
                var id = db.Save(new Customer { AccountId = 42, Token = "tok", Status = true });
                Assert.True(id > 0);
                db.Save(new Customer { AccountId = 7, Status = false });

                // A separate instance sees the row, because it reads from the same file.
                var active = new DbBaseSqlit<Customer>().Single(i => i.Status == true);
                Assert.Equal(42, active.AccountId);
                active.Token = "new";
                // Saving a loaded row updates it in place, so there is still only one row for
                // account 42.
                db.Save(active);
                Assert.Equal("new", db.Single(i => i.AccountId == 42).Token);

                // Delete returns the number of rows removed, and only account 7 remains.
                Assert.Equal(1, db.Delete(i => i.AccountId == 42));
                Assert.Null(db.Single(i => i.AccountId == 42));
                Assert.Single(db.Select(i => true));
            }
            finally
            {
                // Restored only when a registration existed before, and the same instance is put
                // back.
                if (previous != null)
                    DependencyService.RegisterSingleton(previous);
                File.Delete(TestDatabaseConnection.Path);
            }
        }
    }
}
