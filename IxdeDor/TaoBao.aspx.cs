/*
 * Category listing page: for a cid in the query string it lists commission items with sort tabs,
 * an optional price range and a pager, plus a crumb trail and a sub-category list. BindTaobao runs
 * GetSortAndLink, which writes the tab HTML and ucPageNo.LinkFormat, then fetches an item DataSet
 * or reuses a cached one, and SetBind binds it and sets up the pager. GetItemInfo then resolves
 * the category, and for a second-level category its parent, to set the crumb, the title and
 * rptItems.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Xml;
using IxdeDor.Controls;
using System.Data;

using TaoBaoAPI;


namespace IxdeDor
{
    public partial class TaoBao : StaticFileCachePageBase, System.Web.SessionState.IRequiresSessionState
    {
        public string catName;
        public string catNameP;
        /// <summary>
        /// Set from the query string, then overwritten by GetItemInfo with the cid returned by the
        /// category lookup.
        /// </summary>
        public Int32 cid = 0;
        /// <summary>
        /// Numeric sort code stored by GetSortAndLink; it stays 0 when no sort is given.
        /// </summary>
        public Int32 getSort = 0;
        /// <summary>
        /// Filled from the category lookup; 0 marks a top-level category and -1 leaves the defaults
        /// in place.
        /// </summary>
        public Int32 parent_cid = 0;
        public string siteName;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Nothing is bound unless this is not a postback and a non-empty cid is present.
            if (!Page.IsPostBack && Request["cid"] != null && !string.IsNullOrEmpty(Request["cid"]))
            {
                cid = Tools.dfStrToInt32(Request["cid"]);
                BindTaobao(cid);
                GetItemInfo(cid);
            }
           
        }

        private void GetItemInfo(Int32 queryCid)
        {
           
            //获取查询所需值
            siteName = Config.siteName;
          

            //链接中cid参数为-1或更小时，显示其它类目
            XmlNode xmlItemC = TaoBaoItem.GetParentItemCats(queryCid.ToString());
            // Defaults for the other-categories view; they stay when the lookup returns null or
            // fails the check below.
            ltlCrumb.Text = "其它分类";

            Page.Title = "淘宝网其它分类-" + siteName;


            if (xmlItemC != null)
            {
                cid = Tools.dfStrToInt32(xmlItemC["cid"].InnerText);
                parent_cid = Tools.dfStrToInt32(xmlItemC["parent_cid"].InnerText);
                // Only a non-zero cid whose parent is not -1 is shown as a real category.
                if (cid != 0 && parent_cid != -1)
                {
                    catName = xmlItemC["name"].InnerText;
                    // Top-level category: the crumb is the plain name and the side list shows its
                    // own children.
                    if (parent_cid == 0)
                    {
                        ltlCrumb.Text = catName;
                        BindItems(cid.ToString());
                        Page.Title = catName + " - " + siteName;
                    }
                    else
                    {
                        //二级分类
                        XmlNode xmlItemP = TaoBaoItem.GetParentItemCats(parent_cid.ToString());
                        // For a second-level category the crumb links back to the parent, and the
                        // side list shows the parent's children (the siblings) rather than the
                        // children of the current category. Without the parent the defaults stay.
                        if (xmlItemP != null)
                        {
                            int catId = Tools.dfStrToInt32(xmlItemP["cid"].InnerText);
                            ltlCrumb.Text = "<a href='" + UrlWrite.SetCat(catId) + "'>" + xmlItemP["name"].InnerText + "</a> > " + catName;
                            BindItems(catId.ToString());
                            Page.Title = catName + " - " + xmlItemP["name"].InnerText + " - " + siteName;
                        }
                    }


                }

            }
        }


        private void BindItems(string parent_id)
        {
            rptItems.DataSource = TaoBaoItem.GetItemCats(parent_id);
            rptItems.DataBind();
        }

        /// <summary>
        /// 设置排序和当前分类链接
        /// </summary>
        /// <param name="cid">当前分类ID</param>
        /// <returns></returns>
        private String GetSortAndLink(Int32 cid)
        {
            //无匹配项时，默认返回
            String getSort = "commissionNum_desc";


            // Defaults: the sales tab is marked current and every tab links to its own sort; each
            // case below clears the sales highlight and marks its own tab instead.
            s1.Attributes.Add("class", "cur cd");
            s1.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.commissionNum_desc) + "'>销量</a>";
            s2.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.price_asc) + "'>价格</a>";
            s3.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.credit_desc) + "'>信用</a>";
            s4.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.delistTime_desc) + "'>新品</a>";
            s5.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.commissionRate_desc) + "'>推荐</a>";
            s6.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.commissionVolume_desc) + "'>热点</a>";
            s7.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.delistTime_asc) + "'>上架时间</a>";
            // The pager keeps the sales sort unless a case below replaces this format.
            ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.commissionNum_desc);


            // A missing or empty sort keeps the sales defaults.
            if (Request["sort"] == null) { return getSort; }
            if (string.IsNullOrEmpty(Request["sort"])) { return getSort; }


            // This writes the getSort field, not the local string of the same name declared above.
            this.getSort = Tools.dfStrToInt32(Request["sort"]);
            switch (Tools.dfStrToInt32(Request["sort"]))
            {
                // Sales order needs no change to the defaults.
                case (int)TaobaoSortEnum.commissionNum_desc:
                    {
                        return "commissionNum_desc";
                    }
                // Price ascending: the price tab becomes current and its link switches to
                // descending, so a second click reverses the order.
                case (int)TaobaoSortEnum.price_asc:
                    {
                        getSort = "price_asc";
                        s1.Attributes.Add("class", "");
                        s2.Attributes.Add("class", "cur");
                        s2.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.price_desc) + "'>价格</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.price_asc);
                        return getSort;
                    }
                // Price descending takes class desc and links back to ascending.
                case (int)TaobaoSortEnum.price_desc:
                    {
                        getSort = "price_desc";
                        s1.Attributes.Add("class", "");
                        s2.Attributes.Add("class", "desc");
                        s2.InnerHtml = "<a href='" + UrlWrite.SetCat(cid, (int)TaobaoSortEnum.price_asc) + "'>价格</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.price_desc);
                        return getSort;
                    }
                // For this and the remaining sorts, the current tab's link becomes '#', while the
                // pager keeps the chosen sort.
                case (int)TaobaoSortEnum.credit_desc:
                    {
                        getSort = "credit_desc";
                        s1.Attributes.Add("class", "");
                        s3.Attributes.Add("class", "cur");
                        s3.InnerHtml = "<a href='#'>信用</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.credit_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.delistTime_desc:
                    {
                        getSort = "delistTime_desc";
                        s1.Attributes.Add("class", "");
                        s4.Attributes.Add("class", "cur");
                        s4.InnerHtml = "<a href='#'>新品</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.delistTime_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.commissionRate_desc:
                    {
                        getSort = "commissionRate_desc";
                        s1.Attributes.Add("class", "");
                        s5.Attributes.Add("class", "cur");
                        s5.InnerHtml = "<a href='#'>推荐</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.commissionRate_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.commissionVolume_desc:
                    {
                        getSort = "commissionVolume_desc";
                        s1.Attributes.Add("class", "");
                        s6.Attributes.Add("class", "cur");
                        s6.InnerHtml = "<a href='#'>热点</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.commissionVolume_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.delistTime_asc:
                    {
                        getSort = "delistTime_asc";
                        s1.Attributes.Add("class", "");
                        s7.Attributes.Add("class", "cur");
                        s7.InnerHtml = "<a href='#'>上架时间</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetCatPage(cid, (int)TaobaoSortEnum.delistTime_asc);
                        return getSort;
                    }
            }
            // Any other number falls back to the sales order with the default tabs.
            return "commissionNum_desc";

        }

        /// <summary>
        /// 绑定淘宝客
        /// </summary>
        /// <param name="cid"></param>
        private void BindTaobao(Int32 cid)
        {
            // 淘宝客实例化
            string page = Tools.dfObjectToStr(Request["page"]);
            // Runs before the price check below so that the price branch can replace the
            // LinkFormat this call sets.
            string sort = GetSortAndLink(cid);
            string startprice = Tools.dfStrToTrimStr(Request["sp"]);
            string endprice = Tools.dfStrToTrimStr(Request["ep"]);
            // The cache key keeps cid, page and sort apart, so cid 16 page 2 and cid 162 page 1
            // do not share one key.
            string cacheKey = cid + "-" + page + "-" + sort + "-" + startprice + "-" + endprice;
            // With either price bound present, the pager format is rebuilt on both paths so that
            // sp and ep carry over from page to page.
            bool priceFilter = Request["sp"] != null || Request["ep"] != null;
            if (priceFilter)
            {
                // With cid 16, sort 3 and prices 10 and 50 this gives /TaoBao-16-3-10-50/p{0}, and
                // the pager fills {0} with each page number.
                ucPageNo.LinkFormat = "/TaoBao-" + cid + "-" + HttpUtility.UrlEncode(Request["sort"]) + "-" + HttpUtility.UrlEncode(startprice) + "-" + HttpUtility.UrlEncode(endprice) + "/p{0}";
            }
            // Cache miss: build the query and call the API; only a non-null result is cached and
            // bound.
            if (Cache[cacheKey] == null)
            {
                TaoBaoKe tbk = new TaoBaoKe();
                tbk.Cid = cid.ToString();
                tbk.Sort = sort;
                // The price filter is applied when either bound is present.
                if (priceFilter)
                {
                    tbk.Start_price = startprice;
                    tbk.End_price = endprice;
                }
                tbk.Page_no = page;
                // Must match RowsPerPage in SetBind, or the pager's page numbers would not line up
                // with the pages fetched.
                tbk.Page_size = "24";
                DataSet ds = TaoBaoKe.GetItemsGet(tbk);
                if (ds != null)
                {
                    // Sliding expiration of one day: each read of the entry restarts the day.
                    Cache.Insert(cacheKey, ds, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromDays(1.0D));
                    SetBind(ds, page, cacheKey);
                }
            }
            else
            {
                // A cache hit skips the API call.
                SetBind((DataSet)Cache[cacheKey], page, cacheKey);
            }
        }
        private void SetBind(DataSet ds, string page, string cacheKey)
        {

            // The same path serves fresh and cached data; the cache key is passed so an empty
            // result can be evicted.
            rptList.DataSource = ds;
            rptList.DataBind();

            // An empty list drops the cached entry, so the next request for this key queries the
            // API again.
            if (rptList.Items.Count == 0) { Cache.Remove(cacheKey); }

            Int32 pageNo = Tools.dfStrToInt32(page);


            // A page below 1 is treated as page 1 before it reaches the pager.
            if (pageNo < 1) { pageNo = 1; }
            // The total is fixed at 3960 rows rather than taken from the API. At the 24 items a
            // page asked for, this shows 165 pages.
            ucPageNo.TotalRows = 60 * 66;
            // Matches the 24 items requested per page in BindTaobao.
            ucPageNo.RowsPerPage = 24;
            ucPageNo.PageNoCount = pageNo;
        }
    }
}
