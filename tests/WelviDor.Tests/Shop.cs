using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WelviDor.Tests
{
    // The jobs are run as a user runs them: the shop's stand-in server (stubs/Server) on a free loopback port, and the
    // device (stubs/Device), which starts the app as MainActivity does and plays the user from a script of commands.
    [CollectionDefinition("Shop", DisableParallelization = true)]
    public class ShopCollection : ICollectionFixture<Shop>
    {
    }

    /// <summary>
    /// One server process per instance, shared by every test that uses it, and killed on Dispose.
    /// </summary>
    public sealed class Shop : IDisposable
    {
        /// <summary>
        /// Static, so phone numbers stay distinct across all Shop instances in the process,
        /// including WalletShop's own server.
        /// </summary>
        static int users;
        readonly Process server;
        /// <summary>
        /// Written by the output event on another thread while the constructor and Sms read it.
        /// </summary>
        readonly ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        readonly HttpClient http = new HttpClient();
        /// <summary>
        /// For each phone, how many code lines Sms has already returned.
        /// </summary>
        readonly Dictionary<string, int> smsRead = new Dictionary<string, int>();

        public string ApiUrl { get; }

        public Shop() : this(null)
        {
        }

        /// <summary>A server of its own, with these environment variables (e.g. TZ, the server's time zone).</summary>
        internal Shop(IDictionary<string, string> environment)
        {
            // Binding port 0 makes the OS pick a free loopback port. The listener is stopped again
            // so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ApiUrl = $"http://localhost:{port}/WelviDor";
            server = Start(Built("stubs/Server", "WelviDor.Server.dll"), port.ToString(), environment);
            // The handler is attached before reading starts, so no early line is missed.
            server.OutputDataReceived += (s, e) => { if (e.Data != null) log.Enqueue(e.Data); };
            server.BeginOutputReadLine();
            // Reading stderr keeps its pipe drained, so the server never blocks writing to it.
            server.BeginErrorReadLine();
            var deadline = DateTime.UtcNow.AddSeconds(30);
            // The server counts as up once it prints its start line. It gives up after 30 seconds
            // or if the process exits.
            while (!log.Any(l => l.Contains("stand-in server on")))
            {
                if (DateTime.UtcNow > deadline || server.HasExited)
                    throw new InvalidOperationException("the stand-in server did not start");
                Thread.Sleep(50);
            }
        }

        static string Root()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries until it finds the solution file.
            while (!File.Exists(Path.Combine(dir.FullName, "WelviDor.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// Picks the newest build of the dll under any configuration or target folder, so an older
        /// build never wins over a fresh one.
        /// </summary>
        static string Built(string project, string dll) =>
            Directory.GetFiles(Path.Combine(Root(), project, "bin"), dll, SearchOption.AllDirectories).OrderByDescending(File.GetLastWriteTimeUtc).First();

        static Process Start(string dll, string args, IDictionary<string, string> environment = null)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {args}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                UseShellExecute = false,
            };
            // These variables are added on top of the inherited environment; null adds nothing.
            foreach (var variable in environment ?? new Dictionary<string, string>())
                info.Environment[variable.Key] = variable.Value;
            return Process.Start(info);
        }

        /// <summary>
        /// The code the server's gateway printed for this phone since the last call (each call follows a new request); waits for
        /// the line, which the server's output may hand on after the call's answer.
        /// </summary>
        public string Sms(string phone)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (true)
            {
                // Every code ever printed for this phone, oldest first. The last one is the
                // newest.
                var codes = log.Select(l => Regex.Match(l, $@"^\[sms\] {phone} (\d+)")).Where(m => m.Success).ToList();
                lock (smsRead)
                {
                    // Returns once there is a code beyond those already handed out. For example,
                    // with two lines printed and one read, 2 > 1 returns the second. Past the
                    // deadline, the count no longer gates the return.
                    if (codes.Count > (smsRead.TryGetValue(phone, out var read) ? read : 0) || DateTime.UtcNow > deadline)
                    {
                        // Updated under the lock, so two callers for the same phone cannot both
                        // claim the same code.
                        smsRead[phone] = codes.Count;
                        return codes.Last().Groups[1].Value;
                    }
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>A call to the server as the app makes it; the result envelope.</summary>
        public JObject Post(string path, object body, string scheme = null, string token = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"{ApiUrl}/{path}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(body ?? new { }), Encoding.UTF8, "application/json"),
            };
            // The scheme is not a standard one (for example "SysStore12"), hence no header
            // validation.
            if (scheme != null)
                request.Headers.TryAddWithoutValidation("Authorization", $"{scheme} {token}");
            var response = http.SendAsync(request).GetAwaiter().GetResult();
            // The body is parsed whatever the HTTP status, so every answer must be JSON.
            return JObject.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        /// <summary>A new account registered with the code the SMS gateway sent; returns its phone (password "secret1").</summary>
        public string NewUser(string nickName = "测试用户", int parentId = 0)
        {
            // "139" plus 8 digits. For process id 4321 and the 5th user: 10000000 + 321*10000 + 5
            // = 13210005, giving "13913210005". This stays 8 digits up to 9999 users per process.
            var phone = "139" + (10000000 + Environment.ProcessId % 1000 * 10000 + Interlocked.Increment(ref users)).ToString();
            Assert.Equal("0", (string)Post("AccountDefault/VerificationCode", new { Mobile = phone })["Code"]);
            var code = Sms(phone);
            var result = Post("AccountDefault/Register", new { UserName = nickName, Phone = phone, Password = "secret1", NewPassword = "secret1", VerificationCode = code, ParentId = parentId });
            Assert.Equal("0", (string)result["Code"]);
            return phone;
        }

        /// <summary>
        /// Runs the device on a phone whose storage is <paramref name="home"/> (a new one if null) with these commands,
        /// one a line; returns what the screen showed.
        /// </summary>
        public string Device(string commands, string home = null, IDictionary<string, string> environment = null)
        {
            // Without a home, every run starts on an empty phone. Passing the same home keeps the
            // device's storage between runs.
            home ??= Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welvidor-phone-" + Guid.NewGuid().ToString("N"))).FullName;
            var device = Start(Built("stubs/Device", "Device.dll"), $"--server {ApiUrl} --home \"{home}\"", environment);
            var output = new StringBuilder();
            device.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            device.BeginOutputReadLine();
            device.BeginErrorReadLine();
            // Carriage returns are stripped so each command is one line. The appended "quit" and
            // closing stdin end the script.
            device.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
            device.StandardInput.Close();
            // After three minutes the whole process tree is killed. The untimed wait then lets the
            // async output finish before it is read.
            if (!device.WaitForExit(180000))
                device.Kill(true);
            device.WaitForExit();
            lock (output)
                return output.ToString();
        }

        /// <summary>A call as the logged-in user makes it (logging in replaces the device's token: call it before or after a run).</summary>
        public JObject As(string phone, string path, object body = null)
        {
            // Logs in afresh on every call. The header becomes "SysStore<AccountId>
            // <Token><TimeStamp>".
            var user = Post("Account/Login", new { Name = phone, Password = "secret1" })["Data"];
            return Post(path, body, "SysStore" + user["AccountId"], (string)user["Token"] + user["TimeStamp"]);
        }

        /// <summary>What the screen showed at each "screen" command of a device run.</summary>
        public static string[] Screens(string output) => output.Replace("\r", "").Split("> screen\n").Skip(1).Select(p => p.Split("\n> ")[0]).ToArray();

        /// <summary>The commands that log a user in from the 我的 tab.</summary>
        public static string Login(string phone, string password = "secret1") =>
            $"tap 我的\ntype UserName {phone}\ntype Password {password}\ntap 登录\n";

        public void Dispose()
        {
            // Kills the server's whole process tree if it is still running.
            if (!server.HasExited)
                server.Kill(true);
            http.Dispose();
        }
    }
}
