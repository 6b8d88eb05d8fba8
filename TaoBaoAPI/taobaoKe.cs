/*
 * Wraps the Taobao affiliate calls: converting item ids or shop ids to affiliate data, fetching
 * affiliate item details, and searching affiliate items. An instance also serves as a search model
 * whose string properties carry the filters. GetItemsGet copies part of them into a
 * TaobaokeItemsGetRequest, and its out-count overloads also report a capped total. Every call uses
 * the same credential fallback: the single Config pair, or each '|' pair in turn until one call
 * does not throw, with null when every attempt fails.
 */
using System.Data;
using Taobao.Top.Api;
using Taobao.Top.Api.Request;
using System.Xml;
namespace TaoBaoAPI
{
    /// <summary>
    /// The instance GetItemsGet overloads read filters from their model argument, not from this, so
    /// one object can be passed as both.
    /// </summary>
    public class TaoBaoKe
    {
        private string _area;       //搜索区域，如：江苏
        private string _auto_send;
        private string _cid;        //搜索的类别cid
        private string _end_commissionNum;  //结束佣金
        private string _end_commissionRate; //结束返点，如：10
        private string _end_credit;         //卖家等级高限
        private string _end_price;          //结束价格
        private string _is_guarantee;
        private string _keyword;            //关键字
        private string _page_no;            //页码
        private string _page_size;          //页码大小
        private string _sort;               //排序方式
        private string _start_commissionNum;  //起始佣金
        private string _start_commissionRate; //起始返点，如：5
        private string _start_credit;         //卖家等级低限
        private string _start_price;          //开始价格


        /// <summary>
        /// Read from Config at type initialization. Used only when Utility.AppKeyCount returns 0.
        /// </summary>
        private static string app_key = Config.app_key; //appKey
        private static string app_secret = Config.app_secret; //密码
        /// <summary>
        /// Seller nick sent with the search and detail requests. The two convert requests read
        /// Config.nick directly, which holds the same value.
        /// </summary>
        private static string nick = Config.nick;

        // 需要返回的字段列表
        private static string Fields = "iid,num_iid,title,nick,pic_url,price,click_url,commission,commission_rate,"
           + "commission_num,commission_volume,shop_click_url,seller_credit_score,item_location,"
           + "volume,taobaoke_cat_click_url,keyword_click_url";

        #region 获取淘宝返点信息

        /// <summary>
        /// 根据淘宝产品编号获取返点信息
        /// </summary>
        /// <param name="iid"></param>
        /// <returns>/taobaoke_items_convert_response/taobaoke_items/taobaoke_item</returns>
        public static System.Xml.XmlNode GetItemsConvert(string iid)
        {
            System.Xml.XmlNode result = null;
            // A count of 0 means no '|' list: there is one attempt with the single pair, and any
            // exception becomes null.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoKe.GetItemsConvert(iid, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // Each pair is tried in order, and the first attempt that does not throw is returned.
            // null remains only when every attempt throws.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoKe.GetItemsConvert(iid, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 根据淘宝产品编号获取返点信息
        /// </summary>
        /// <param name="iid"></param>
        /// <returns>/taobaoke_items_convert_response/taobaoke_items/taobaoke_item</returns>
        public static System.Xml.XmlNode GetItemsConvert(string iid, string appKey, string appSecret)
        {
            // A new client per call, sent with the given credential pair.
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            TaobaokeItemsConvertRequest req = new TaobaokeItemsConvertRequest();
            req.Fields = Fields;
            // Uses the configured site nick, not a caller value.
            req.Nick = Config.nick;
            req.Iids = iid;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Goes to the first child of the root's first child. If the root has no first child,
            // Item(0) is null and the dereference throws. The wrapper counts that as a failed
            // attempt and, with several keys, moves on to the next pair.
            return xmlResp.DocumentElement.ChildNodes.Item(0).FirstChild;
        }

        #endregion
        #region 获取淘宝详细返点信息

        /// <summary>
        /// 获取单个返点商品信息
        /// </summary>
        /// <param name="num_iids"></param>
        /// <returns></returns>
        public static System.Xml.XmlNode GetItemsDetail(string num_iids)
        {
            System.Xml.XmlNode result = null;
            // Same credential fallback as GetItemsConvert.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoKe.GetItemsDetail(num_iids, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // Returns the first key whose attempt does not throw. If all throw, the result is
            // null.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoKe.GetItemsDetail(num_iids, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取单个返点商品信息
        /// </summary>
        /// <param name="num_iids"></param>
        /// <returns></returns>
        private static System.Xml.XmlNode GetItemsDetail(string num_iids, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            TaobaokeItemsDetailGetRequest req = new TaobaokeItemsDetailGetRequest();
            // Detail requests ask for the full item field list plus the affiliate fields
            // click_url, shop_click_url and seller_credit_score.
            req.Fields = "click_url,shop_click_url,seller_credit_score,iid,detail_url,num_iid,title,nick,type,cid,seller_cids,props,input_pids,input_str,"
                       + "desc,pic_url,num,valid_thru,list_time,delist_time,stuff_status,location,price,post_fee,express_fee,ems_fee,has_discount,"
                       + "freight_payer,has_invoice,has_warranty,has_showcase,modified,increment,auto_repost,approve_status,postage_id,"
                       + "product_id,auction_point,property_alias,itemimg,propimg,sku,outer_id,is_virtural,is_taobao,is_ex,video,volume";
            req.Nick = nick;
            // Ids go through as given in the string.
            req.NumIids = num_iids;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Same drill-down as GetItemsConvert, and it throws the same way when the reply has no
            // first child.
            return xmlResp.DocumentElement.ChildNodes.Item(0).FirstChild;
        }
        #endregion
        #region 获取淘宝客信息
        /// <summary>
        /// 获取淘宝客信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static DataSet GetItemsGet(TaoBaoAPI.TaoBaoKe model)
        {
            System.Data.DataSet result = null;
            // Same fallback, returning a DataSet of the search results.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoKe.GetItemsGet(model, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // With several pairs, the first search that does not throw is returned.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoKe.GetItemsGet(model, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取淘宝客信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="count">总记录条数</param>
        /// <returns></returns>
        public DataSet GetItemsGet(TaoBaoAPI.TaoBaoKe model, out int count)
        {
            System.Data.DataSet result = null;
            // Set before any attempt, so the caller gets 0 when every attempt throws before the
            // total is read.
            count = 0;
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = this.GetItemsGet(model, app_key, app_secret, out count);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // count is passed by reference into each attempt, so a later attempt overwrites any
            // value an earlier failed attempt left.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return this.GetItemsGet(model, Utility.ArrAppKey(i), Utility.ArrAppSecret(i), out count);
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取淘宝正品返点资料
        /// </summary>
        /// <returns></returns>
        public static DataSet GetItemsGet(TaoBaoAPI.TaoBaoKe model, string appKey, string appSecret)
        {
            // Builds the same request as the counting overload below; this one does not read the
            // total.
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            TaobaokeItemsGetRequest req = new TaobaokeItemsGetRequest();
            req.Fields = Fields;
            // Cid is sent only when it is neither empty nor "0". A null Cid passes this test and
            // goes through GetNoChengRenCid unchanged.
            if (model.Cid != string.Empty && model.Cid != "0")
            {
                // GetNoChengRenCid can replace the model's cid with another one before it is sent.
                req.Cid = GetNoChengRenCid(model.Cid);
            }
            req.Nick = nick;
            req.Keyword = model.Keyword;
            req.StartPrice = model.Start_price;
            req.EndPrice = model.End_price;
            req.Area = model.Area;
            req.StartCredit = model.Start_credit;
            req.EndCredit = model.End_credit;
            req.Sort = model.Sort;
            // Page number and size are strings on the model and are converted to integers for the
            // request.
            req.PageNo = Tools.dfStrToInt32(model.Page_no);
            req.PageSize = Tools.dfStrToInt32(model.Page_size);
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);

            // A reply without a taobaoke_items element makes Utility.GetDataSet throw. The wrapper
            // treats that as a failed attempt.
            return Utility.GetDataSet("taobaoke_items", xmlResp);
        }
        /// <summary>
        /// 获取淘宝正品返点资料
        /// </summary>
        /// <returns></returns>
        public DataSet GetItemsGet(TaoBaoAPI.TaoBaoKe model, string appKey, string appSecret, out int count)
        {
            // Same request as the static overload. After loading the reply, it also reads the
            // total result count.
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            TaobaokeItemsGetRequest req = new TaobaokeItemsGetRequest();
            req.Fields = Fields;
            if (model.Cid != string.Empty && model.Cid != "0")
            {
                req.Cid = GetNoChengRenCid(model.Cid);
            }
            req.Nick = nick;
            req.Keyword = model.Keyword;
            req.StartPrice = model.Start_price;
            req.EndPrice = model.End_price;
            req.Area = model.Area;
            req.StartCredit = model.Start_credit;
            req.EndCredit = model.End_credit;
            req.Sort = model.Sort;
            req.PageNo = Tools.dfStrToInt32(model.Page_no);
            req.PageSize = Tools.dfStrToInt32(model.Page_size);
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            try
            {
                // //total_results finds that element anywhere in the reply. A missing node or
                // non-numeric text falls into the catch and gives 0.
                count = int.Parse(xmlResp.SelectSingleNode("//total_results").InnerText);
            }
            catch
            {
                count = 0;
            }
            // Caps the total at 4000: 12500 becomes 4000, and 300 stays 300.
            count = count > 4000 ? 4000 : count;
            // The DataSet holds only the requested page of items, while count is the capped total
            // across all pages.
            return Utility.GetDataSet("taobaoke_items", xmlResp);
        }

        /// <summary>
        /// 转移成人分类
        /// </summary>
        public static string GetNoChengRenCid(string cid)
        {
            // Each listed cid maps to "16", and any other value is returned unchanged. This is
            // exact string equality, so " 2813" with a leading space is not mapped.
            if (cid == "2813" || cid == "50003114" || cid == "281307" || cid == "281301" || cid == "281302" || cid == "50006274" ||
                cid == "281304" || cid == "281303" || cid == "50010385" || cid == "50012829" || cid == "50008889" || cid == "50012786" || cid == "50012785")
            {
                return "16";
            }
            else { return cid; }

        }
        #endregion

        #region 获取淘宝店铺返点信息
        /// <summary>
        /// 获取淘宝店铺返点信息
        /// </summary>
        /// <param name="sids"></param>
        /// <returns></returns>
        public static System.Xml.XmlNode GetShopConvert(string sids)
        {
            System.Xml.XmlNode result = null;
            // Same credential fallback as the other calls here.
            int appkcount = Utility.AppKeyCount();
            if (appkcount == 0)
            {
                try
                {
                    result = TaoBaoAPI.TaoBaoKe.GetShopConvert(sids, app_key, app_secret);
                }
                catch
                {
                    return null;
                }
                return result;
            }
            // The first pair whose call does not throw supplies the result. If all throw, the
            // result is null.
            for (int i = 0; i < appkcount; i++)
            {
                try
                {
                    return TaoBaoAPI.TaoBaoKe.GetShopConvert(sids, Utility.ArrAppKey(i), Utility.ArrAppSecret(i));
                }
                catch
                {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取淘宝店铺返点信息
        /// </summary>
        /// <param name="sids"></param>
        /// <returns></returns>
        public static System.Xml.XmlNode GetShopConvert(string sids, string appKey, string appSecret)
        {
            TopXmlRestClient client = new TopXmlRestClient("http://gw.api.taobao.com/router/rest", appKey, appSecret);
            TaobaokeShopsConvertRequest req = new TaobaokeShopsConvertRequest();
            // Only these four shop fields are requested.
            req.Fields = "user_id,shop_title,click_url,shop_commission.rate";
            // Uses the configured site nick, as GetItemsConvert does.
            req.Nick = Config.nick;
            req.Sids = sids;
            string resultStr = client.GetResponse(req);
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resultStr);
            // Same first-child drill-down as GetItemsConvert. An empty reply throws, and the
            // wrapper catches it.
            return xmlResp.DocumentElement.ChildNodes.Item(0).FirstChild;
        }

        #endregion
        #region baseclass
        /// <summary>
        /// Search filter properties follow. All are plain strings, including numeric ones such as
        /// prices and page numbers, and none checks its value.
        /// </summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        public string Auto_send
        {
            get { return _auto_send; }
            set { _auto_send = value; }
        }
        public string Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }
        public string End_commissionNum
        {
            get { return _end_commissionNum; }
            set { _end_commissionNum = value; }
        }
        public string End_commissionRate
        {
            get { return _end_commissionRate; }
            set { _end_commissionRate = value; }
        }
        public string End_credit
        {
            get { return _end_credit; }
            set { _end_credit = value; }
        }
        public string End_price
        {
            get { return _end_price; }
            set { _end_price = value; }
        }
        public string Is_guarantee
        {
            get { return _is_guarantee; }
            set { _is_guarantee = value; }
        }
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }
        public string Page_no
        {
            get { return _page_no; }
            set { _page_no = value; }
        }
        public string Page_size
        {
            get { return _page_size; }
            set { _page_size = value; }
        }
        public string Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        public string Start_commissionNum
        {
            get { return _start_commissionNum; }
            set { _start_commissionNum = value; }
        }
        public string Start_commissionRate
        {
            get { return _start_commissionRate; }
            set { _start_commissionRate = value; }
        }
        public string Start_credit
        {
            get { return _start_credit; }
            set { _start_credit = value; }
        }
        public string Start_price
        {
            get { return _start_price; }
            set { _start_price = value; }
        }
        #endregion
    }
}
