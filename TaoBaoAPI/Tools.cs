/*
 * Static helpers for a web site: cleaning input text, converting strings to values with fixed
 * fallbacks, cutting strings to a length, saving a fetched page to disk, and checking text against
 * word lists kept under App_Data. The TryParse-based converters return a default value instead of
 * throwing, so a failed parse looks the same as a real zero. The two list checks read their file
 * from disk on every call and return true at the first match they find.
 */
using System;
using System.Web;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Collections;

namespace TaoBaoAPI
{
    public class Tools
    {

        #region dfCheckInput,去掉"'",转换"<",">"
        /// <summary>
        /// 去掉"'",转换"<",">"
        /// </summary>
        /// <param name="strTemp"></param>
        /// <returns></returns>
        public static string dfCheckInput(string strTemp)
        {
            try
            {
                // Trim throws on null, and the catch turns that into an empty string. Single
                // quotes are removed and angle brackets become full-width look-alikes, so " <b>'x'
                // " becomes "〈b〉x".
                return strTemp.Trim().Replace("'", "").Replace("<", "〈").Replace(">", "〉");
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region 将网页内容保存为本地文件
        /// <summary>
        /// Unlike AspxToHtml.ToHtml, both read failures and write failures are rethrown to the
        /// caller, and nothing is written to the HTTP response.
        /// </summary>
        public static void CreateHtml(string url, string saveFile)
        {
            System.Text.Encoding objEncoding = System.Text.Encoding.GetEncoding("UTF-8");
            string strResult=string.Empty;
            System.IO.StreamReader objReader = null;
            //创建一个远程连接
            
            System.Net.WebRequest objNetRequest = System.Net.WebRequest.Create(url);
            System.Net.WebResponse objNetResponse = objNetRequest.GetResponse();
            try
            {

                // The reader wraps the response stream, so closing the reader in finally also
                // closes that stream.
                objReader = new System.IO.StreamReader(objNetResponse.GetResponseStream(), objEncoding);

                strResult = objReader.ReadToEnd();

            }
            catch (System.Exception e)
            {

                throw e;
            }
            finally
            {
                // 关闭已打开的对象
                objReader.Close();
            }

            System.IO.StreamWriter objWriter = null;
            try
            {
                // An existing file is overwritten, and the text is encoded as UTF-8 again.
                objWriter = new System.IO.StreamWriter(saveFile, false, objEncoding);
                objWriter.Write(strResult);
                objWriter.Flush();
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // 关闭已打开的对象
                if (objWriter != null)
                {
                    objWriter.Close();
                }
            }
        }
        #endregion 将网页内容保存为本地文件

        #region dfObjectToStr,返回字符串
        /// <summary>
        /// 返回字符串
        /// </summary>
        /// <param name="objTemp"></param>
        /// <returns></returns>
        public static string dfObjectToStr(object objTemp)
        {
            try
            {
                // A null object makes ToString throw, and the catch returns an empty string; any
                // other value becomes its trimmed text, so " 5 " becomes "5".
                return objTemp.ToString().Trim();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region dfStrToSQL,将'替换成''
        /// <summary>
        /// 将'替换成''
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string dfStrToSQL(string str)
        {
            // Doubles each single quote, so it's becomes it''s, the form a quote takes inside a
            // SQL string literal. A null str throws.
            return str.Replace("'", "''");
        }
        #endregion

        #region dfStrToByte,将字符串转换成byte
        /// <summary>
        /// 将字符串转换成byte
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte dfStrToByte(string str)
        {
            byte returnValue;
            // TryParse rejects null, empty text and anything outside 0 to 255, so "256" and "-1"
            // both give 0, the same as a real "0".
            if (byte.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0x00;
        }
        #endregion

        #region dfStrToBoolean,将字符串转换成布尔值
        /// <summary>
        /// 将字符串转换成布尔值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool dfStrToBoolean(string str)
        {
            bool b;
            // Only text that bool.TryParse accepts, such as "True" or "false" in any letter case,
            // keeps its value; anything else, null included, gives false.
            return bool.TryParse(str, out b) ? b : false;
        }
        #endregion

        #region dfStrToDateTime,将字符串转换成日期
        /// <summary>
        /// 将字符串转换成日期
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DateTime dfStrToDateTime(string str)
        {
            DateTime returnValue;
            // Parsing follows the current culture. Unparsable or null text yields 1 January 2000,
            // not DateTime.MinValue, so callers must treat that date as "no value".
            if (DateTime.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return new DateTime(2000, 1, 1);
        }
        #endregion

        #region dfStrToDecimal,将字符串转换成Decimal
        /// <summary>
        /// 将字符串转换成Decimal
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static decimal dfStrToDecimal(string str)
        {
            decimal returnValue;
            // decimal.TryParse uses the current culture's separators, and any failure, null
            // included, returns 0.
            if (decimal.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0;
        }
        #endregion

        #region dfStrToDouble,将字符串转换成双精度浮点数
        /// <summary>
        /// 将字符串转换成双精度浮点数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double dfStrToDouble(string str)
        {
            double returnValue;
            // By default double.TryParse also accepts exponents and thousands separators, so "1e3"
            // gives 1000; failure gives 0.
            if (double.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0;
        }
        #endregion

        #region dfStrToInt16,将字符串转换成Int16
        /// <summary>
        /// 将字符串转换成Int16
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Int16 dfStrToInt16(string str)
        {
            Int16 returnValue;

            // Values outside -32768 to 32767 fail to parse and give 0 instead of being clipped, so
            // "40000" gives 0.
            if (Int16.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0;
        }
        #endregion

        #region dfStrToInt32,将字符串转换成Int32
        /// <summary>
        /// 将字符串转换成Int32
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Int32 dfStrToInt32(string str)
        {
            Int32 returnValue;
            // Out-of-range text such as "3000000000" fails to parse and gives 0.
            if (Int32.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0;
        }
        #endregion

        #region dfStrToInt64,将字符串转换成64位整形
        /// <summary>
        /// 将字符串转换成64位整形
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Int64 dfStrToInt64(string str)
        {
            Int64 returnValue;

            if (Int64.TryParse(str, out returnValue))
            {
                return returnValue;
            }
            else
                return 0;
        }
        #endregion

        #region dfStrToTrimStr,剔出字符串左右的空格
        /// <summary>
        /// 剔出字符串左右的空格
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string dfStrToTrimStr(string str)
        {
            // Unlike dfObjectToStr, null is checked here before Trim and returned as an empty
            // string.
            if (str == null)
                return string.Empty;
            else
                return str.Trim();
        }
        #endregion 

        #region 过滤标签
        /// <summary>
        /// 过滤掉span
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string FilterSpan(string  title)
        {
            // Only the exact lowercase tag "<span class=H>" is matched. Each tag becomes a space,
            // so "<span class=H>a</span>b" becomes " a b". A null title throws.
            return title.Replace("<span class=H>", " ").Replace("</span>", " ");
        }
        /// <summary>
        /// 截取字符串  
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="length">需要截取的长度</param>
        /// <returns></returns>
        public static string InterceptStr(string str, int length)
        {

            // length counts UTF-16 code units, so a surrogate pair can be split. A null str
            // throws.
            if (str.Length > length)
            {
                // For example, ("abcdef", 3) gives "abc". A negative length passes the check above
                // and makes Substring throw.
                return str.Substring(0, length);
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// 截取字符串  
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="length">需要截取的长度</param>
        /// <param name="spilth">切割连接符  &hellip;   &mldr;</param>
        /// <returns></returns>
        public static string InterceptStr(string str, int length,string spilth)
        {

            // A string exactly length characters long is returned unchanged, without the suffix.
            if (str.Length > length)
            {
                // The suffix is appended after cutting, so the result is length plus the suffix
                // length, for example 10 + 1 = 11.
                return str.Substring(0, length)+spilth;
            }
            else
            {
                return str;
            }
        }
        #endregion

        #region 关健词过滤
        /// <summary>
    /// 判断是否包含敏感关键字，按配置决定完全匹配还是包含匹配
    /// </summary>
    /// <param name="str">要判断的字符</param>
    /// <returns></returns>
    public static bool ValidGeneral(string str)
    {
        
        // MapPath needs an active request to resolve the path from the site root. If the file is
        // missing, the method returns false.
        string strFilePath=HttpContext.Current.Server.MapPath("/App_Data/mingan.txt");
        
        if (File.Exists(strFilePath))
        {
            // The whole list is read into memory as GB2312 text, one entry per line, before any
            // matching starts.
            StreamReader s = new StreamReader(strFilePath, System.Text.Encoding.GetEncoding("gb2312"));
            string l;
            l = "";
            ArrayList verList = new ArrayList();
            while (l != null)
            {
                l = s.ReadLine();
                if (l != null)
                {
                    verList.Add(l);
                }
            }
            s.Close();

           
            foreach (string ver in verList)
            {
                // Each line may hold several words separated by '|'; empty entries, from a blank
                // line or a trailing '|', are skipped.
                string[] strValue= ver.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strValue.Length; i++)
                {
                    // Config.matching is checked for each word. "1" means the whole input must
                    // equal the word; any other value means the input only has to contain it, so
                    // the word "ab" matches "xaby".
                    if(Config.matching=="1")
                    {
                        if (strValue[i] == str)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Because empty entries were removed when splitting, no empty word reaches
                        // this check; Contains with an empty word would be true for every input.
                        if (str.Contains(strValue[i]))
                        {
                            return true;
                        }
                    }
                }
               
            }
        }

        return false;
    }
        /// <summary>
        /// 关健词过滤
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
    public static bool ValidGeneralUrl(string url)
    {
        
        // Checks the url for exact equality with an entry in a second list file. This method has
        // no contains mode and does not read Config.matching.
        string strFilePath=HttpContext.Current.Server.MapPath("/App_Data/minganUrl.txt");

        
        if (File.Exists(strFilePath))
        {
            StreamReader s = new StreamReader(strFilePath, System.Text.Encoding.GetEncoding("gb2312"));
            string l;
            l = "";
            ArrayList verList = new ArrayList();
            while (l != null)
            {
                l = s.ReadLine();
                if (l != null)
                {
                    verList.Add(l);
                }
            }
            s.Close();


            foreach (string ver in verList)
            {
                // This split keeps empty entries, so an empty url matches a blank line or a stray
                // '|' in the file.
                string[] strValue = ver.Split('|');
                for (int i = 0; i < strValue.Length; i++)
                {
                    
                        if (strValue[i] == url)
                        {
                            return true;
                        }
                 }

            }
        }

        return false;
    }
        #endregion
    }
}
