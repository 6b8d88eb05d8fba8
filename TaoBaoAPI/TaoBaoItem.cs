/*
 * Reads item category data from the Taobao REST gateway through the Taobao.Top.Api client. Each
 * operation has two overloads. The wrapper picks credentials: either the single Config pair, or,
 * when Utility.AppKeyCount reports a '|' list, each pair in turn until one call does not throw.
 * The other overload takes explicit credentials, sends the request, parses the XML reply and
 * returns either a DataSet of the item_cats element or one category node. The wrappers turn
 * exceptions into a null result.
 */
using System;
using System.Data;
using System.Xml;
using Taobao.Top.Api.Request;

namespace TaoBaoAPI
{
    public class TaoBaoItem
    {
        /// <summary>
        /// Read from Config when the type is initialized. These are used only when no '|' list is
        /// configured.
        /// </summary>
        private static string app_key = Config.app_key;
        private static string app_secret = Config.app_secret;

        // 需要返回的字段列表
        private static string Fields = "cid,parent_cid,name,is_parent,status,sort_order";

        /// <summary>
        /// 获取淘宝类目资料
        /// </summary>
        /// <returns></returns>
        public static DataSet GetItemCats(string parent_cid)
        {
            System.Data.DataSet result = null;
            int appkcount = Utility.AppKeyCount();
            // A count of 0 means a single credential pair: there is one attempt, and any exception
            // gives null.
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoItem.GetItemCats(parent_cid, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // Tries each '|' pair in order and returns the first call that does not throw, even if
            // its result is null. If every attempt throws, result is still null.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoItem.GetItemCats(parent_cid, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取淘宝类目资料
        /// </summary>
        /// <returns></returns>
        public static DataSet GetItemCats(string parent_cid, string appKey, string appSecret)
        {
            Taobao.Top.Api.TopXmlRestClient client = new Taobao.Top.Api.TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            ItemcatsGetRequest req = new ItemcatsGetRequest();
            // Convert.ToUInt32 throws on a non-numeric or negative id. The wrapper treats that as
            // a failed attempt.
            req.ParentCid = Convert.ToUInt32(parent_cid);
            req.Fields = Fields;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            // With a null XmlResolver, the parser does not fetch external resources named in the
            // reply.
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Loads the contents of the first item_cats element into a DataSet. The reply's outer
            // elements are dropped.
            return Utility.GetDataSet("item_cats", xmlResp);
        }

        /// <summary>
        /// 获得上级信息
        /// </summary>
        /// <param name="cids"></param>
        /// <returns></returns>
        public static System.Xml.XmlNode GetParentItemCats(string cids)
        {
            System.Xml.XmlNode result = null;
            // Same credential fallback as GetItemCats, returning a node instead of a DataSet.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoItem.GetParentItemCats(cids, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoItem.GetParentItemCats(cids, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获得上级信息
        /// </summary>
        /// <param name="cids"></param>
        /// <returns></returns>
        public static System.Xml.XmlNode GetParentItemCats(string cids, string appKey, string appSecret)
        {
            Taobao.Top.Api.TopXmlRestClient client = new Taobao.Top.Api.TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            ItemcatsGetRequest req = new ItemcatsGetRequest();
            req.Cids = cids;
            req.Fields = Fields;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Returns the first item_cat whose cid child text equals the whole cids string, or
            // null when none matches. The text is placed inside the XPath quotes as given.
            return xmlResp.SelectNodes("itemcats_get_response/item_cats/item_cat[cid='" + cids + "']").Item(0);

        }
    }
}
