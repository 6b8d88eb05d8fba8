// Stand-in for the Taobao open-platform SDK's XML REST client (Taobao.Top.Api), which no registry
// serves: it posts a request's API method and parameters, signed, to the server URL and returns the
// XML body. Only what TaoBaoAPI calls is here; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Taobao.Top.Api
{
    public class TopXmlRestClient
    {
        private readonly string serverUrl, appKey, appSecret;

        public TopXmlRestClient(string serverUrl, string appKey, string appSecret)
        {
            this.serverUrl = serverUrl;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public string GetResponse(TopRequest request)
        {
            SortedDictionary<string, string> parameters = request.GetParameters();
            parameters["method"] = request.ApiName;
            parameters["app_key"] = appKey;
            parameters["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters["format"] = "xml";
            parameters["v"] = "2.0";
            StringBuilder signText = new StringBuilder(appSecret);
            StringBuilder form = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in parameters)
            {
                signText.Append(kvp.Key).Append(kvp.Value);
                form.Append(kvp.Key).Append('=').Append(HttpUtility.UrlEncode(kvp.Value, Encoding.UTF8)).Append('&');
            }
            form.Append("sign=").Append(Sign(signText.ToString()));

            WebRequest webRequest = WebRequest.Create(serverUrl);
            webRequest.Method = "POST";
            webRequest.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            byte[] body = Encoding.UTF8.GetBytes(form.ToString());
            using (Stream stream = webRequest.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = webRequest.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static string Sign(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }

    /// <summary>
    /// Base of the stand-in request classes: the API method and the set properties, sent under their
    /// snake_case names (ParentCid as parent_cid); a property left null is not sent.
    /// </summary>
    public abstract class TopRequest
    {
        protected TopRequest(string apiName)
        {
            ApiName = apiName;
        }

        public string ApiName { get; private set; }

        public SortedDictionary<string, string> GetParameters()
        {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (System.Reflection.PropertyInfo property in GetType().GetProperties())
            {
                object value = property.Name == "ApiName" ? null : property.GetValue(this, null);
                if (value != null)
                {
                    parameters[System.Text.RegularExpressions.Regex.Replace(property.Name, "(?<=.)([A-Z])", "_$1").ToLowerInvariant()] = value.ToString();
                }
            }
            return parameters;
        }
    }
}
