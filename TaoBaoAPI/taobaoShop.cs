/*
 * Reads one shop's details by seller nick from the Taobao REST gateway. It uses the same
 * credential fallback as the other API classes: the single Config pair, or each '|' pair in turn
 * until a call does not throw, with null when every attempt fails. The overload with explicit
 * credentials returns just the shop element from the reply.
 */
using Taobao.Top.Api;
using Taobao.Top.Api.Request;
using System.Xml;

namespace TaoBaoAPI
{
    public class TaoBaoShop
    {
        /// <summary>
        /// Read from Config at type initialization. Used only when Utility.AppKeyCount returns 0.
        /// </summary>
        private static string app_key = Config.app_key; //appKey
        private static string app_secret = Config.app_secret; //密码
        private static string nick = Config.nick;

        /// <summary>
        /// 获取单个淘宝店铺信息
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetShopGet(string nick)
        {
            System.Xml.XmlNode result = null;
            // A count of 0 means one attempt with the single pair, and any exception gives null.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoShop.GetShopGet(nick, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // Returns the first attempt that does not throw. null remains only when every pair
            // throws.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoShop.GetShopGet(nick, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取单个淘宝店铺信息
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode GetShopGet(string nick, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            ShopGetRequest req = new ShopGetRequest();
            // Only these shop fields are requested, so the returned node carries just them.
            req.Fields = "sid,cid,nick,title,desc,bulletin,pic_path,created,modified";
            req.Nick = nick;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Returns the first shop element under shop_get_response, or null if the reply has no
            // such path.
            return xmlResp.SelectNodes("shop_get_response/shop").Item(0);
        }
    }
}
