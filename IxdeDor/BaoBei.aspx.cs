/*
 * Shows one product's detail page. Page_Load picks one of two lookup paths from the query string,
 * and each path fills the page's public string fields from an XML node returned by the TaoBaoAPI
 * helpers. With a nick parameter, BindOldProd and then BindUser read item and seller data by nick
 * and iid. Without it, BindProd reads item detail by iid alone and also sets the browser title.
 * Both paths may redirect to index.aspx after checking the title, and both end in BindHot, which
 * fills rptHot with four items of the same category.
 */
using System;
using TaoBaoAPI;
using System.Xml;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IxdeDor
{
    public partial class BaoBei : System.Web.UI.Page
    {
        /// <summary>
        /// Display values that the Bind methods fill with text copied from XML; any field not
        /// assigned on the chosen path stays null.
        /// </summary>
        public string approve_status, auction_point, auto_repost, cid, click_url, commission, delist_time, desc, detail_url,
        ems_fee, express_fee, freight_payer, has_discount, has_invoice, has_showcase, has_warranty, iid, increment, input_pids,
        input_str, is_virtural, itemimg, list_time, location, modified, nick, nick_mj, num, num_iid, pic_path, post_fee, postage_id, price, product_id, property_alias, propimg, props, seller_credit, shop_click_url, siteName, sku, stuff_status, title, type, user_id, valid_thru, video;

        /// <summary>
        /// Queries items of category cid sorted by the commissionNum_desc key, four per page, and
        /// binds the result to rptHot.
        /// </summary>
        private void BindHot(int cid)
        {
            TaoBaoKe ke = new TaoBaoKe();
            ke.Cid = cid.ToString();
            ke.Sort = "commissionNum_desc";
            ke.Page_size = "4";
            rptHot.DataSource = TaoBaoKe.GetItemsGet(ke);
            rptHot.DataBind();
        }

        private void BindOldProd(string nick, string iid)
        {
            XmlNode node = TaoBaoProd.GetItemGet(nick, iid);
            // A null node leaves every field unset and skips the hot-item binding.
            if (node != null)
            {
                title = node["title"].InnerText; //商品标题
                // If the check on the title or on the nick-iid pair returns true, the visitor is
                // sent to index.aspx; Response.Redirect(string) ends the response, so no further
                // fields are read.
                if (Tools.ValidGeneral(title) || Tools.ValidGeneralUrl(Request["nick"] + "-" + iid))
                {
                    Response.Redirect("index.aspx");
                }
                nick_mj = node["nick"].InnerText; //卖家昵称
                type = node["type"].InnerText;  //商品类型, fixed（一口价）和auction（拍卖）
                cid = node["cid"].InnerText; //子分类ID
                desc = node["desc"].InnerText; //描述 
                pic_path = node["pic_url"].InnerText; //商品主图片地址
                num = node["num"].InnerText; //商品数量
                valid_thru = node["valid_thru"].InnerText; //商品一口价有效期/拍卖商品的延长天数，时间单位为‘天’
                list_time = node["list_time"].InnerText; //商品上架时间
                delist_time = node["delist_time"].InnerText; //商品下架时间
                stuff_status = node["stuff_status"].InnerText; //商品新旧程度
                location = node["location"].InnerText; //商品所在地
                price = node["price"].InnerText; //商品一口价(精确到2位小数;单位：元)。如：200.07，表示：200元7分。
                post_fee = node["post_fee"].InnerText; //商品平邮费用
                express_fee = node["express_fee"].InnerText; //商品快递(快递物流费用)
                ems_fee = node["ems_fee"].InnerText; //商品ems(EMS物流费用)
                has_discount = node["has_discount"].InnerText; //商品是否支持会员打折
                freight_payer = node["freight_payer"].InnerText; //运费承担方式
                has_invoice = node["has_invoice"].InnerText; //商品是否有发票
                has_warranty = node["has_warranty"].InnerText; //是否有保修
                // Built by encoding the nick parameter that Page_Load already decoded, not from
                // nick_mj read from the node.
                shop_click_url = "/GoShop.aspx?nick=" + Utility.EncodingString(nick);
                
                BindHot(Tools.dfStrToInt32(cid));
            }
        }

        private void BindProd(string num_iids)
        {
            // Here the iid from the query string serves as num_iids.
            XmlNode node = TaoBaoKe.GetItemsDetail(num_iids);
            if (node != null)
            {
               // Item fields come from the second child of the returned node, while click_url,
               // seller_credit_score and shop_click_url below are read from the node itself.
               title = node.FirstChild.NextSibling["title"].InnerText; //商品标题
                // Besides the title and nick-id checks, num_iids is checked alone; Request["nick"]
                // is null on this path, so for num_iids "123" the last string checked is "-123".
                if (Tools.ValidGeneral(title) || Tools.ValidGeneralUrl(num_iids) || Tools.ValidGeneralUrl(Request["nick"] + "-" + num_iids))
                {
                    Response.Redirect("index.aspx");
                }  

                nick_mj = node.FirstChild.NextSibling["nick"].InnerText; //卖家昵称
                
                type = node.FirstChild.NextSibling["type"].InnerText;  //商品类型, fixed（一口价）和auction（拍卖）
                cid = node.FirstChild.NextSibling["cid"].InnerText; //子分类ID
                desc = node.FirstChild.NextSibling["desc"].InnerText; //描述 
                pic_path = node.FirstChild.NextSibling["pic_url"].InnerText; //商品主图片地址
                num = node.FirstChild.NextSibling["num"].InnerText; //商品数量
                valid_thru = node.FirstChild.NextSibling["valid_thru"].InnerText; //商品一口价有效期/拍卖商品的延长天数，时间单位为‘天’
                list_time = node.FirstChild.NextSibling["list_time"].InnerText; //商品上架时间
                delist_time = node.FirstChild.NextSibling["delist_time"].InnerText; //商品下架时间
                stuff_status = node.FirstChild.NextSibling["stuff_status"].InnerText; //商品新旧程度
                location = node.FirstChild.NextSibling["location"].InnerText; //商品所在地
                price = node.FirstChild.NextSibling["price"].InnerText; //商品一口价(精确到2位小数;单位：元)。如：200.07，表示：200元7分。
                post_fee = node.FirstChild.NextSibling["post_fee"].InnerText; //商品平邮费用
                express_fee = node.FirstChild.NextSibling["express_fee"].InnerText; //商品快递(快递物流费用)
                ems_fee = node.FirstChild.NextSibling["ems_fee"].InnerText; //商品ems(EMS物流费用)
                has_discount = node.FirstChild.NextSibling["has_discount"].InnerText; //商品是否支持会员打折
                freight_payer = node.FirstChild.NextSibling["freight_payer"].InnerText; //运费承担方式
                has_invoice = node.FirstChild.NextSibling["has_invoice"].InnerText; //商品是否有发票
                has_warranty = node.FirstChild.NextSibling["has_warranty"].InnerText; //是否有保修

                /* TaoBaoKe 专用 */
                click_url = Utility.EncodingString(node["click_url"].InnerText); //商品点击推广的URL
                // When the encoded promotion URL comes back empty, an encoded GoBuy link built
                // from the item id is used instead.
                if (string.IsNullOrEmpty(click_url))
                {
                    click_url = Utility.EncodingString("/GoBuy.aspx?iid=" + num_iids); 
                }
                seller_credit = node["seller_credit_score"].InnerText; //卖家信用

                shop_click_url = Utility.EncodingString(node["shop_click_url"].InnerText); //店铺点击推广的URL
                // With no shop promotion URL, the link is built from the seller nick, Base64-encoded
                // as GoShop reads it, before the whole string is encoded again.
                if (string.IsNullOrEmpty(shop_click_url))
                {
                    shop_click_url = Utility.EncodingString("/GoShop.aspx?nick=" + Utility.EncodingString(nick_mj)); 
                }

                BindHot(Tools.dfStrToInt32(cid));

                // Browser title joins the item title, the parent category name and siteName with "
                // - "; siteName was set in Page_Load before this call.
                Title = title + " - " +TaoBaoItem.GetParentItemCats(cid)["name"].InnerText + " - " + siteName;
            }
        }

        private void BindUser(string nick)
        {
            // Runs only on the nick path, after BindOldProd; a null user leaves user_id and
            // seller_credit unchanged.
            XmlNode user = TaoBaoUser.GetUser(nick);
            if (user != null)
            {
                user_id = user["user_id"].InnerText;
                // Credit level is read by position, as the seventh child of the user node. This
                // overwrites any seller_credit set earlier.
                seller_credit = user.ChildNodes[6]["level"].InnerText;
            }
        }

        /// <summary>
        /// Maps a stuff_status code to a label: "new" gives 全新, "unused" gives 闲置, and any other
        /// value, null included, gives 二手.
        /// </summary>
        public string GetStuff(string stuff)
        {
            if (stuff == "new")
            {
                return "全新";
            }
            else if (stuff == "unused")
            {
                return "闲置";
            }
            return "二手";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loads data only on a first request, not a postback, and only when an iid parameter
            // is present; otherwise every field stays null.
            if (!this.Page.IsPostBack && Request["iid"] != null)
			{
                // Read first because BindProd uses it when building the page title.
                siteName = ConfigurationManager.AppSettings["siteName"];
                string iid = Tools.dfObjectToStr(Request["iid"]);
				if (Request["nick"] != null)
				{
					// The nick parameter arrives encoded and is decoded before the lookups.
					nick = Tools.dfObjectToStr(Utility.DecodingString(Request["nick"]));
                    BindOldProd(nick, iid);
                    BindUser(nick);

                    // Set after the Bind calls; on this path click_url is a plain, unencoded GoBuy
                    // link, unlike the encoded link BindProd builds.
                    click_url = "/GoBuy.aspx?iid=" + iid;
				}
				else
				{
					BindProd(iid);
				}
			}
        }
    }
}
