/*
 * Redirect page for a shop: the nick parameter is decoded and looked up as a shop, the shop's sid
 * is converted to a promotion entry, and the browser goes to its click_url. If either lookup
 * returns null, the browser goes back to the referring page, or to the root when there is no
 * referrer.
 */
using System;
using System.Web;
using System.Xml;
using TaoBaoAPI;

namespace IxdeDor
{
    public partial class GoShop : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["nick"] != null)
            {
                //获得淘宝主页
                XmlNode shop = TaoBaoShop.GetShopGet(Tools.dfObjectToStr(Utility.DecodingString(Request["nick"])));
                //获得推广url
                XmlNode shopConvert = shop == null ? null :
                        TaoBaoAPI.TaoBaoKe.GetShopConvert(shop["sid"].InnerText);
                // A null shop skips the convert call, so shopConvert is null and the referrer
                // branch runs.
                if (shopConvert != null)
                {
                    Response.Redirect(shopConvert["click_url"].InnerText);
                }
                else
                {
                    //获取来路
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "/");
                }

            }
        }
    }
}
