/*
 * Fetches a page over HTTP, decodes the body as UTF-8, and either returns the text or saves it to
 * a local file. ToHtml and getWebHtml use the same create-request, read, close sequence. ToHtml
 * adds a file write, and it reports a write failure into the current ASP.NET response instead of
 * throwing it.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace TaoBaoAPI
{
    public class AspxToHtml
    {
        /// <summary>
        /// 将动态页面转换成静态的html保存本地
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fna"></param>
        /// <returns></returns>
        public static bool ToHtml(string url, string fna)
        {
            bool bReturn;

            string strResult;
            System.IO.StreamReader objReader = null;
            System.IO.StreamWriter objWriter = null;
            // The one UTF-8 encoding both decodes the response and encodes the saved file, so any
            // charset the server declares in its headers is not consulted.
            System.Text.Encoding objEncoding = System.Text.Encoding.GetEncoding("utf-8");

            //创建一个远程连接
            System.Net.WebRequest objNetRequest = null;
            System.Net.WebResponse objNetResponse = null;

            // Errors from creating the request or getting the response are raised before the try
            // block, so they reach the caller as exceptions rather than as a false return.
            objNetRequest = System.Net.WebRequest.Create(url);
            objNetResponse = objNetRequest.GetResponse();
            objReader = new System.IO.StreamReader(objNetResponse.GetResponseStream(), objEncoding);
            strResult = objReader.ReadToEnd();
            objNetResponse.Close();

            try
            {
                // Passing false overwrites an existing file instead of appending to it.
                objWriter = new System.IO.StreamWriter(fna, false, objEncoding);
                objWriter.Write(strResult);
                objWriter.Flush();
                bReturn = true;

            }
            catch (System.Exception e)
            {
                // This reporting path uses HttpContext.Current, which exists only while an ASP.NET
                // request is running.
                System.Web.HttpContext.Current.Response.Write("<p>写入文件出错：" + e.Message);
                System.Web.HttpContext.Current.Response.End();
                bReturn = false;
            }
            finally
            {
                // 关闭已打开的对象
                if (objWriter != null)
                {
                    objWriter.Close();
                }
             }
            return bReturn;
        }


        /// <summary>
        /// Makes the same fetch as ToHtml but returns the decoded text instead of saving it, and
        /// network errors go straight to the caller.
        /// </summary>
        public static string getWebHtml(string url)
        {
            string text;
            StreamReader myReader = null;
            System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");

            //创建打开工程的web流
            System.Net.WebRequest myRequest = null;
            System.Net.WebResponse myResponse = null;

            myRequest = System.Net.WebRequest.Create(url);//与html建立连接
            myResponse = myRequest.GetResponse();
            myReader = new StreamReader(myResponse.GetResponseStream(), encode);
            text = myReader.ReadToEnd();
            myResponse.Close();
            return text;
        }
    }
}
