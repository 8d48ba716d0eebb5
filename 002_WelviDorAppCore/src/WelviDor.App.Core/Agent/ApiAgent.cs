/*
 * Sends JSON requests and deserializes the response bodies into T. GetByJson and PostByJson build
 * a request and pass it to Send, which adds the Authorization header when a scheme is set and
 * blocks on the async call. They then pass the response to Read, which disposes it, throws on a
 * non-success status and parses the body. HttpContentPost skips Read and returns the raw response,
 * so its caller owns it and must dispose it.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using WelviDor.Data;

namespace WelviDor.Agent
{
    /// <summary>
    /// REST 调用代理: JSON 请求/响应, Authorization: {scheme} {token}
    /// 同步接口 (调用方在后台线程调用); 非 2xx 抛出 HttpRequestException (消息含状态码, 如 401 (Unauthorized))
    /// </summary>
    public class ApiAgent<T>
    {
        /// <summary>
        /// This is a static field in a generic class, so there is one client per type argument T,
        /// shared by every agent of that T.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        readonly string token;
        readonly string scheme;

        public ApiAgent()
        {
        }

        public ApiAgent(string token, string scheme)
        {
            this.token = token;
            this.scheme = scheme;
        }

        public T GetByJson(string url)
        {
            return Read(Send(new HttpRequestMessage(HttpMethod.Get, url)));
        }

        public T PostByJson(string url, QueryBase query)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(JsonConvert.SerializeObject(query), Encoding.UTF8, "application/json")
            };
            return Read(Send(request));
        }

        public HttpResponseMessage HttpContentPost(string url, HttpContent content)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        HttpResponseMessage Send(HttpRequestMessage request)
        {
            // With the parameterless constructor both fields stay null, so no header is added.
            if (!string.IsNullOrEmpty(scheme))
            {
                request.Headers.TryAddWithoutValidation("Authorization", $"{scheme} {token}");
            }
            return client.SendAsync(request).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        static T Read(HttpResponseMessage response)
        {
            using (response)
            {
                response.EnsureSuccessStatusCode();
                var json = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                return JsonConvert.DeserializeObject<T>(json);
            }
        }
    }
}
