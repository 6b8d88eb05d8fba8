/*
 * Returns an HTML site-name banner for requests to any host except the site's own domain or a
 * local address.
 */
using System;
using System.Linq;
using System.Web;
using TaoBaoAPI;

namespace TaoBaoLib
{
    public class Identity
    {
        //设置站点名称
        public static string SetWebName()
        {
            string host = HttpContext.Current.Request.Url.Host.ToLower();//获取域名           

            // The host is lowercased, then substring-matched, so subdomains and longer hosts
            // containing these strings also return empty.
            if (host.Contains("ixdedor.com") || host.Contains("localhost") || host.Contains("127.0.0.1"))//本站域名返回空
            {
               return string.Empty;
            }

            return "ellelor(www.ixdedor.com)要啥有啥 <a href=\"http://www.ixdedor.com\">进入淘货网</a>";//其他域名返回站点名称
        }
    }
}
