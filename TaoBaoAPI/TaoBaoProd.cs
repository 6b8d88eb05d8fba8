/*
 * Reads one item's details and a seller's item search results from the Taobao REST gateway. Each
 * call has a wrapper that picks credentials like the other API classes here: the single Config
 * pair, or each '|' pair in turn until one call does not throw, with null when every attempt
 * fails. The overload with explicit credentials sends the request and returns the first child node
 * of the reply's root element.
 */
using Taobao.Top.Api;
using Taobao.Top.Api.Request;
using System.Xml;

namespace TaoBaoAPI
{
    public class TaoBaoProd
    {
        /// <summary>
        /// Read from Config at type initialization. Used only when Utility.AppKeyCount returns 0.
        /// </summary>
        private static string app_key = Config.app_key; //appKey
        private static string app_secret = Config.app_secret; //密码
        private static string nick = Config.nick;
        /// <summary>
        /// 获取单个淘宝产品信息
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetItemGet(string nick, string iid)
        {
            System.Xml.XmlNode result = null;
            // A count of 0 means one attempt with the single pair, and any exception gives null.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoProd.GetItemGet(nick, iid, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // Returns the first attempt that does not throw. A key whose call throws is skipped,
            // and null remains only when all keys fail.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoProd.GetItemGet(nick, iid, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取单个淘宝产品信息
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetItemGet(string nick, string iid, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            ItemGetRequest req = new ItemGetRequest();
            // Asks for the full item field list in one call, so the caller gets all of these
            // fields in the returned node.
            req.Fields = "iid,detail_url,num_iid,title,nick,type,cid,seller_cids,props,input_pids,input_str,desc,pic_url,num,valid_thru,list_time,delist_time,stuff_status,location,price,post_fee,express_fee,ems_fee,has_discount,freight_payer,has_invoice,has_warranty,has_showcase,modified,increment,auto_repost,approve_status,postage_id,product_id,auction_point,property_alias,itemimg,propimg,sku,outer_id,is_virtural,is_taobao,is_ex,video";
            req.Nick = nick;
            // The item is looked up by this seller nick together with the item id.
            req.Iid = iid;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Returns only the first child node of the reply's root element, not the whole
            // document.
            return xmlResp.DocumentElement.ChildNodes.Item(0);
        }
        /// <summary>
        /// 搜索卖家的淘宝产品资料
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetItemsSearch(string nick)
        {
            System.Xml.XmlNode result = null;
            // Same credential fallback as GetItemGet.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoProd.GetItemsSearch(nick, app_key, app_secret);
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
                    return TaoBaoAPI.TaoBaoProd.GetItemsSearch(nick, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 搜索卖家的淘宝产品资料
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetItemsSearch(string nick, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            ItemsSearchRequest req = new ItemsSearchRequest();
            req.Fields = "iid,title,cid,pic_path,price,seller_cids,desc,sku";
            // The search is limited to the nick passed in and returns only the fields listed
            // above.
            req.Nicks = nick;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // As with GetItemGet, only the first child of the root element is returned, so the
            // caller walks the result list from that node.
            return xmlResp.DocumentElement.ChildNodes.Item(0);
        }
    }
}
