/*
 * Serves cached HTML copies of .aspx pages. At the start of each GET request for an .aspx path, it
 * builds a file name with GetFileName and looks for that file under ~/CacheFile/. If the file
 * exists and was written less than a day ago, the request is rewritten to that file and the page
 * does not run. StaticFileCachePageBase writes these files using the same GetFileName, so both
 * sides must keep agreeing on the naming rule.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

/*
 * 将aspx动态页保存为html静态页的http模块
 */

public class StaticFileCacheModule : System.Web.IHttpModule
{
    //Http请求开始
    private void context_BeginRequest(object sender, EventArgs e)
    {
        HttpContext context = ((HttpApplication)sender).Context;

        // Only GET requests can be served from cache. The extension test ignores case because the
        // path is lowered before EndsWith.
        if (context.Request.HttpMethod == "GET" && context.Request.AppRelativeCurrentExecutionFilePath.ToLower().EndsWith(".aspx"))
        {
            string staticFilePath = "~/CacheFile/", staticFileName, staticFileRealPath;

            staticFileName = GetFileName(context);
            staticFileRealPath = context.Server.MapPath(staticFilePath) + staticFileName;

            // Freshness rule: the last write time plus one day must still be later than now. A
            // file written at 10:00 is served until 10:00 the next day; after that the page runs
            // again.
            if (File.Exists(staticFileRealPath) && DateTime.Compare(File.GetLastWriteTime(staticFileRealPath).AddDays(1), DateTime.Now) > 0)
            {
                // Passing false for rebaseClientPath keeps relative client URLs based on the
                // original request path.
                context.RewritePath(staticFilePath + staticFileName, false);
            }
        }
    }

    public void Dispose()
    {
    }

    //获取转化后静态网页名
    public static string GetFileName(HttpContext context)
    {
        // Example: ~/Shop/List.aspx?cid=16&page=2 lowers to shop/list, the query becomes
        // __cid=16_page=2, and the result is shop/list__cid=16_page=2.html. Only the query loses
        // slashes, so folders in the page path stay folders, and the query is not lowered.
        return context.Request.AppRelativeCurrentExecutionFilePath.ToLower().Replace(".aspx", "").Replace("~/", "") +
             context.Request.Url.Query.Replace("?", "__").Replace("&", "_").Replace("/", "").Replace("\\", "") + ".html";
    }

    public void Init(HttpApplication context)
    {
        // Hooking BeginRequest lets the rewrite happen before the page handler is chosen.
        context.BeginRequest += new EventHandler(context_BeginRequest);
    }
}
