/*
 * Sends single HTTP requests to the running site and cuts pieces out of the HTML it returns. Get
 * gives back the status, Location and body whatever the status code; Page insists on a 200;
 * ItemIds and Between pull item ids and marked sections out by plain text and regex matching.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace IxdeDor.Tests
{
    /// <summary>
    /// The site started by site.sh test: SITE_URL is its address, SITE_ROOT its web root.
    /// </summary>
    public static class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8180";
        public static readonly string Root = Environment.GetEnvironmentVariable("SITE_ROOT") ?? "../../../../../IxdeDor";

        /// <summary>One request, redirects not followed: the status, the Location header and the body. With a form, a POST.</summary>
        public static Tuple<int, string, string> Get(string path, string host = null, string referer = null, string form = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Url + path);
            // Redirects are not followed so that a test can read the 302 itself and its Location
            // header.
            request.AllowAutoRedirect = false;
            if (host != null) request.Host = host;
            if (referer != null) request.Referer = referer;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (StreamWriter body = new StreamWriter(request.GetRequestStream())) body.Write(form);
            }
            HttpWebResponse response;
            // A status such as 404 or 500 throws a WebException that still carries the response,
            // which is then read like any other; with no response at all the exception propagates.
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return Tuple.Create((int)response.StatusCode, response.Headers["Location"], reader.ReadToEnd());
            }
        }

        public static string Page(string path)
        {
            Tuple<int, string, string> answer = Get(path);
            // Any other status, a redirect included, fails here, with the redirect target in the
            // message.
            if (answer.Item1 != 200) throw new Exception(path + " gave " + answer.Item1 + " " + answer.Item2);
            return answer.Item3;
        }

        /// <summary>The item ids a list links to, in order.</summary>
        public static string[] ItemIds(string html)
        {
            // Matches both link forms, /baobei-1027 and /baobei.aspx?iid=1027, taking the digits
            // as the id; repeated links give repeated ids.
            MatchCollection links = Regex.Matches(html, @"/baobei(?:-|\.aspx\?iid=)(\d+)");
            string[] ids = new string[links.Count];
            for (int i = 0; i < ids.Length; i++) ids[i] = links[i].Groups[1].Value;
            return ids;
        }

        /// <summary>The part of a page between two markers.</summary>
        public static string Between(string html, string start, string end)
        {
            int from = html.IndexOf(start, StringComparison.Ordinal);
            // A missing start marker gives an empty string, so a list absent from the page counts
            // as no items.
            if (from < 0) return "";
            int to = html.IndexOf(end, from + start.Length, StringComparison.Ordinal);
            // The result keeps the start marker and stops before the end marker; with no end
            // marker it runs to the end of the page.
            return html.Substring(from, (to < 0 ? html.Length : to) - from);
        }
    }
}
