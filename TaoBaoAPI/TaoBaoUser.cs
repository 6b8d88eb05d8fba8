/*
 * Looks up a member's profile through the Taobao TOP user API and returns the first child of the
 * XML response's root element. The one-argument GetUser tries each key pair that Utility supplies,
 * in index order, and returns the result of the first call that does not throw. When Utility
 * reports no pairs, it falls back to the single pair read from Config. Fields names the profile
 * attributes that every call requests.
 */
using System.Web;
using System.Web.Mail;

using System.Xml;
using Taobao.Top.Api;
using Taobao.Top.Api.Request;

namespace TaoBaoAPI
{
    public class TaoBaoUser
    {
        static string app_key = Config.app_key;
        static string app_secret = Config.app_secret;
        static string Fields = "user_id,nick,sex,buyer_credit,seller_credit,location,created,last_visit,birthday,type,has_more_pic,item_img_num,item_img_size,prop_img_num,prop_img_size,auto_repost,promoted_type,status,alipay_bind,consumer_protection";
        static string nick = Config.nick;
        

        /// <summary>
        /// 用app_key接口取会员信息
        /// </summary>
        /// <param name="nick">会员昵称</param>
        /// <returns>元素节点</returns>
        public static XmlNode GetUser(string nick)
        {
            XmlNode rnode = null;
            // If every configured pair throws, the loop ends and null is returned, because rnode
            // is assigned only by a call that succeeds.
            int count = Utility.AppKeyCount();
            if (count != 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        rnode = GetUser(nick, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                        return rnode;
                    }
                    catch
                    {
                    }
                }
                return rnode;
            }
            else
            {
                try
                {
                    rnode = GetUser(nick, app_key, app_secret);
                    return rnode;
                }
                catch
                {
                    return null;
                }
            }
        }
        public static XmlNode GetUser(string nick, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            UserGetRequest req = new UserGetRequest();
            req.Fields = Fields;
            req.Nick = nick;
            // LoadXml throws on text that is not well-formed XML, and the overload above catches
            // that exception and moves on to the next key pair.
            string rst = client.GetResponse(req);
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(rst);
            // XmlNodeList.Item returns null when the root has no child nodes, so an empty root
            // element yields null here.
            return xd.DocumentElement.ChildNodes.Item(0);
          
        }
    }
}
