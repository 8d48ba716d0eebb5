// Stand-in for the shop's backend server (not part of the project's code): ASP.NET Core bound to 127.0.0.1.
// Usage: dotnet run --project stubs/Server [port]   (default 5080)
// App API:      http://localhost:PORT/WelviDor/<Controller>/<Action>
// Pay service:  http://localhost:PORT/PayService  (WxPay/PayOrder, AjaxAliPay/Pay)
// Files:        http://localhost:PORT/Files/<key>  (uploads, posters; seed image keys answer a placeholder; others 404)
// Invite link:  http://localhost:PORT/Invite/<AccountId>  (a web page to register under the inviter)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using WelviDor.Data;

namespace WelviDor.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5080;
            for (int i = 0; i < args.Length; i++)
                if (int.TryParse(args[i], out var p) || (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[++i], out p)))
                    port = p;
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = Array.Empty<string>(), ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            builder.Logging.ClearProviders().AddConsole().SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"), $"http://localhost:{port}");
            // Seed image keys: the catalogue ships no pictures, so each image key that seed.json names answers one placeholder.
            var seed = store.Seed;
            foreach (var key in seed.Categories.Select(c => c.Img).Concat(seed.Products.SelectMany(p => p.Images.Append(p.Img))).Concat(seed.Chips.Select(c => c.Img))
                .Concat(seed.Banners.Select(b => b.Url)).Concat(seed.Recommends.Select(r => r.RecommendImg)).Concat(seed.Comments.SelectMany(c => c.Sources)))
                if (!string.IsNullOrEmpty(key))
                    store.Files[key] = Placeholder;
            var api = new Api(app, store);
            Endpoints.MapAccount(api, store);
            Endpoints.MapShop(api, store);

            app.MapGet("/Files/{**key}", (string key) =>
            {
                lock (store)
                {
                    if (store.Files.TryGetValue(key, out var bytes)) return Results.Bytes(bytes, ContentType(key, bytes));
                }
                return Results.NotFound();
            });
            app.MapGet("/Invite/{id:int}", (int id) => Results.Content(InvitePage.Replace("{PARENT}", id.ToString()), "text/html; charset=utf-8"));
            app.Start();
            Console.WriteLine($"WelviDor stand-in server on http://localhost:{port}/WelviDor  (pay service /PayService, files /Files/, invite /Invite/)");
            app.WaitForShutdown();
        }

        static readonly byte[] Placeholder = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        public static string ContentType(string key, byte[] b) =>
            key.EndsWith(".svg", StringComparison.OrdinalIgnoreCase) ? "image/svg+xml"
            : b.Length > 3 && b[0] == 0x89 && b[1] == 'P' ? "image/png" : "image/jpeg";

        const string InvitePage = @"<!doctype html><html><head><meta charset=""utf-8""><title>邀请注册</title></head><body>
<h3>示例购物 · 好友邀请注册</h3>
<p><input id=""n"" placeholder=""昵称""></p><p><input id=""m"" placeholder=""手机号""> <button onclick=""code()"">获取验证码</button></p>
<p><input id=""c"" placeholder=""验证码""></p><p><input id=""p"" type=""password"" placeholder=""密码""></p>
<p><button onclick=""reg()"">注册</button></p><p id=""r""></p>
<script>
function v(i){return document.getElementById(i).value}
async function post(u,b){const r=await fetch('/WelviDor/'+u,{method:'POST',headers:{'Content-Type':'application/json'},body:JSON.stringify(b)});const j=await r.json();document.getElementById('r').innerText=j.Code=='0'?'成功':j.Message.join(',');}
function code(){post('AccountDefault/VerificationCode',{Mobile:v('m')})}
function reg(){post('AccountDefault/Register',{UserName:v('n'),Phone:v('m'),Password:v('p'),NewPassword:v('p'),VerificationCode:v('c'),ParentId:{PARENT}})}
</script></body></html>";
    }

    /// <summary>One request: the caller (or null), the raw body, the query string.</summary>
    public class Req
    {
        public HttpContext Http;
        public Acc User;
        public byte[] Raw;
        public string Body => Encoding.UTF8.GetString(Raw);

        public T Get<T>() where T : new() =>
            Raw.Length == 0 ? new T() : JsonConvert.DeserializeObject<T>(Body, Store.JsonSettings) ?? new T();

        public string Q(string key) => Http.Request.Query[key].ToString();

        public int QInt(string key) => int.TryParse(Q(key), out var v) ? v : 0;
    }

    /// <summary>The envelope ServiceResult&lt;T&gt;: Code "0" = success, Message always an array.</summary>
    public static class R
    {
        public static ServiceResult<object> Ok(object data, int count = 0) =>
            new ServiceResult<object> { Code = "0", Message = new List<string>(), Data = data, Count = count };

        public static ServiceResult<object> Fail(string message, object data = null, string code = "1") =>
            new ServiceResult<object> { Code = code, Message = new List<string> { message }, Data = data, Count = 0 };
    }

    /// <summary>Maps an action for GET and POST (routes match case-insensitively); private ones answer HTTP 401 without a valid token.</summary>
    public class Api
    {
        readonly WebApplication app;
        readonly Store store;

        public Api(WebApplication app, Store store)
        {
            this.app = app;
            this.store = store;
        }

        public void Map(string path, bool auth, Func<Req, ServiceResult<object>> handler, string prefix = "/WelviDor/")
        {
            app.MapMethods(prefix + path, new[] { "GET", "POST" }, async (HttpContext c) =>
            {
                var ms = new MemoryStream();
                await c.Request.Body.CopyToAsync(ms);
                var r = new Req { Http = c, Raw = ms.ToArray() };
                ServiceResult<object> res;
                lock (store)
                {
                    r.User = store.Auth(c.Request.Headers.Authorization.ToString());
                    if (auth && r.User == null)
                    {
                        c.Response.StatusCode = 401;
                        res = R.Fail("权限不足或权限已失效", null, "401");
                    }
                    else
                    {
                        try
                        {
                            res = handler(r);
                        }
                        catch (JsonException ex)
                        {
                            res = R.Fail("请求数据格式错误：" + ex.Message);
                        }
                    }
                }
                c.Response.ContentType = "application/json; charset=utf-8";
                await c.Response.WriteAsync(JsonConvert.SerializeObject(res, Store.JsonSettings), Encoding.UTF8);
            });
        }
    }
}
