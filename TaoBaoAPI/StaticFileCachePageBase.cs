/*
 * A page base class that renders the whole page into a memory buffer and then sends that HTML to
 * the client. Unless the isCache setting is exactly "0", it also saves the HTML under
 * ~/CacheFile/, named by StaticFileCacheModule.GetFileName. That module then serves the file on
 * later GET requests. Only pages that derive from this class produce cache files.
 */
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// 保存页面为静态文件页的基类
/// </summary>
public class StaticFileCachePageBase : System.Web.UI.Page
{
    protected override void Render(HtmlTextWriter writer)
    {
        // Rendering into a StringWriter captures the full markup as one string, so the same text
        // can be written to disk and to the response.
        StringWriter tw = new StringWriter();
        HtmlTextWriter htw = new HtmlTextWriter(tw);

        //使用自定义的TextWriter，而不是Page默认输出的TextWriter
        base.Render(htw);

        htw.Flush();
        htw.Close();

        string htmlSource = tw.ToString();

        // Any other value turns caching on, including a missing setting (null).
        if (TaoBaoAPI.Config.isCache == "0")
        {
            Response.Write(htmlSource);
        }
        else
        {
            #region
            string staticFileRealFolder = Server.MapPath("~/CacheFile/"), staticFileName = StaticFileCacheModule.GetFileName(System.Web.HttpContext.Current);
            // 子目录中的页面存于 CacheFile 下的同名子目录
            string staticFileRealDirectory = Path.GetDirectoryName(staticFileRealFolder + staticFileName);
            if (!System.IO.Directory.Exists(staticFileRealDirectory))
            {
                System.IO.Directory.CreateDirectory(staticFileRealDirectory);
            }
            Encoding encode = System.Text.Encoding.GetEncoding("UTF-8");

            // 同时生成同一页面的请求共用此文件，写入内容相同
            using (StreamWriter streamWriter = new StreamWriter(new FileStream(staticFileRealFolder + staticFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite), encode))
            {
                streamWriter.Write(htmlSource);
            }
            // The client gets the buffered HTML only after the file write has finished.
            Response.Write(htmlSource);
            #endregion
        }
    }
}
