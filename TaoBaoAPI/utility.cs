/*
 * Helpers shared by the API classes: Base64 text encoding, removal of anchor tags, a retrying XML
 * download, request signing, splitting of credentials on '|', and conversion of reply XML into
 * DataSets. AppKeyCount, ArrAppKey and ArrAppSecret work together. The count decides whether
 * callers use the single Config pair or loop over indices, and each index picks the matching key
 * and secret.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;

namespace TaoBaoAPI
{
    public class Utility
    {
        //html代码的Base64编码处理
        public static string EncodingString(string SourceString)
        {
            // Replaces '+' with %2B so the Base64 text survives a URL query, where '+' would read
            // as a space; '/' and '=' are left as they are. Encoding.Default is the system ANSI
            // code page under the .NET Framework, so decoding must use the same encoding.
            return EncodingString(SourceString, Encoding.Default).Replace("+", "%2B");
        }
        //html代码的Base64编码处理（采用指定字符编码）
        public static string EncodingString(string SourceString, Encoding Ens)
        {
            return Convert.ToBase64String(Ens.GetBytes(SourceString));
        }
        //html代码的Base64解码处理
        public static string DecodingString(string Base64String)
        {
            // Does not undo the %2B substitution made by EncodingString(string).
            return DecodingString(Base64String, Encoding.Default);
        }
        //html代码的Base64解码处理（采用指定字符编码）
        public static string DecodingString(string Base64String, Encoding Ens)
        {
            return Ens.GetString(Convert.FromBase64String(Base64String));
        }


        public static string CheckStr(string html)
        {
            if (!string.IsNullOrEmpty(html))
            {

                // Removes opening and closing anchor tags but keeps the link text: <a
                // href=x>Shop</a> becomes Shop. The '.' does not match a newline, so an opening
                // tag split across lines stays.
                return System.Text.RegularExpressions.Regex.Replace(html, @"<a.*?>|</a>", "");
            }
            else
            {
                return string.Empty;
            }

        }

        public static XmlDocument GetXmlDocument(string url)
        {
            int n = 0;
            XmlDocument xmlData = null;
            // Makes up to three attempts, each with a 6000 ms timeout and a 120 ms pause after a
            // failure. Returns null after the third failure.
            while (n < 3)
            {
                try
                {
                    WebRequest wr = WebRequest.Create(new Uri(url));
                    wr.ContentType = "application/x-www-form-urlencoded";
                    // Sent as POST with no body, so everything the server needs must already be in
                    // the url.
                    wr.Method = "POST";
                    wr.Timeout = 6000;
                    xmlData = new XmlDocument();
                    xmlData.XmlResolver = null;
                    using (WebResponse response = wr.GetResponse())
                    {
                        xmlData.Load(response.GetResponseStream());
                    }
                    return xmlData;
                }
                catch
                {
                    System.Threading.Thread.Sleep(120);
                    n++;
                }
            }
            return null;
        }

        /// <summary>
        /// Signs the parameters: the secret followed by each key and value, in SortedList order, is
        /// MD5-hashed and upper-cased into sign. Every parameter is then URL-encoded into the
        /// query. Example: secret S with a=1 and b=2 hashes Sa1b2.
        /// </summary>
        public static string GetPostUrl(string app_secret, SortedList<string, string> parameters)
        {
            #region 获取Post的URL网址
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append(app_secret);
            foreach (KeyValuePair<string, string> kvp in parameters) //将参数排序后生成字符串
            {
                sBuilder.Append(kvp.Key + kvp.Value);
            }

            // Adds sign to the caller's list, where it sorts among the other keys. Calling again
            // with the same list throws, because SortedList.Add rejects a duplicate key.
            parameters.Add("sign", System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sBuilder.ToString(), "MD5").ToUpper()); //MD5加密
            string serverUrl = "http://gw.api.taobao.com/router/rest?";
            StringBuilder sbHtml = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in parameters) //转URL
            {
                sbHtml.Append(kvp.Key + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value, Encoding.UTF8) + "&");
            }
            return serverUrl + sbHtml.ToString().TrimEnd(new char[] { '&' });
            #endregion
        }

        public static double SetDiscount(string commission, string price)
        {

            // Example: "1.5" and "20" give 21.5. A null string counts as 0, and other non-numeric
            // text throws. Parsing follows the current culture.
            return Convert.ToDouble(commission) + Convert.ToDouble(price);
        }


        /// <summary>
        /// 计算连续的APPKEY的数量
        /// </summary>
        /// <returns></returns>
        public static int AppKeyCount()
        {
            // A '|' in either setting turns on the multi-key path, but the count always comes from
            // app_key: k1|k2|k3 gives 3. If app_secret has fewer parts, ArrAppSecret throws, and
            // callers count that as a failed attempt.
            if (Config.app_key.Contains("|") || Config.app_secret.Contains("|"))
            {
                return Config.app_key.Split('|').Length;
            }
            else
                return 0;
        }

        /// <summary>
        /// 获取特定的KEY
        /// </summary>
        /// <param name="count">序号</param>
        /// <returns></returns>
        public static string ArrAppKey(int count)
        {

            // count is a zero-based index. An index past the last part throws
            // IndexOutOfRangeException.
            return Config.app_key.Split('|')[count];
        }

        /// <summary>
        /// 获取特定的SECRET
        /// </summary>
        /// <param name="count">序号</param>
        /// <returns></returns>
        public static string ArrAppSecret(int count)
        {

            return Config.app_secret.Split('|')[count];
        }

        /// <summary>
        /// 获得DataSet
        /// </summary>
        /// <param name="objXmlDoc"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(XmlDocument objXmlDoc)
        {
            DataSet objDataSet = new DataSet();
            // Tables are inferred from the whole document. If none is inferred, the method returns
            // null, not an empty DataSet.
            objDataSet.ReadXml(new XmlNodeReader(objXmlDoc));
            if (objDataSet.Tables.Count > 0)
                return objDataSet;
            return null;
        }
        /// <summary>
        /// 获得DataSet
        /// </summary>
        /// <param name="pathName">指定的路径1/2/3</param>
        /// <param name="objXmlDoc"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(string pathName, XmlDocument objXmlDoc)
        {
            // Takes the first element with this tag name anywhere in the document. If there is
            // none, node is null and node.InnerXml throws.
            XmlNode node = objXmlDoc.GetElementsByTagName(pathName)[0];
            DataSet objDataSet = new DataSet();
            // Rewraps the children in a new root of the same name. Example: taobaoke_items holding
            // repeated taobaoke_item elements loads with taobaoke_item as a table, and the
            // surrounding reply elements are dropped.
            StringReader stream = new StringReader("<" + pathName + ">" + node.InnerXml + "</" + pathName + ">");
            objDataSet.ReadXml(stream);
            if (objDataSet.Tables.Count > 0)
                return objDataSet;
            return null;
        }

    }
}
