/*
 * Runs a keyword search and shows the results as a paged, sortable list. On the first load,
 * Page_Load reads the keyword and category from the query string. It either shows the no-results
 * panel or calls BindTaobao. BindTaobao gets the sort from GetSortAndLink, which also writes the
 * sort tab links and the pager's LinkFormat, then sends one request and binds rptList. The shared
 * key field holds the search term, and the tab and pager URLs are built from it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TaoBaoAPI;

namespace IxdeDor
{
    public partial class Search : System.Web.UI.Page
    {
        /// <summary>
        /// Public so the markup can print the term. It is null when neither "key" nor "q" is
        /// present, and on every postback, since Page_Load assigns it only on the first load.
        /// </summary>
        public string key;


        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback none of this runs, so no API request is made and the sort links and
            // pager format are not rebuilt.
            if (!Page.IsPostBack)
            {
                if (Request["key"] != null)
                {
                    // When both "key" and "q" are present, "q" wins because it is assigned second.
                    key = Request["key"];
                }
                if (Request["q"] != null)
                {
                    key = Request["q"];
                }
                // The parsed category id goes unchanged into the sort tab URLs, the pager format
                // and the API request.
                int cid = Tools.dfStrToInt32(Request["cid"]);
                // When ValidGeneral returns true for the keyword, the "no results" panel is shown
                // and nothing is fetched.
                if (Tools.ValidGeneral(key))
                {
                    // Returning here skips BindTaobao, so the sort tabs and the pager format are
                    // never written on this path.
                    PanNoShow.Visible = true; PanShow.Visible = false; return;
                }
                BindTaobao(cid, key);
            }

        }


        /// <summary>
        /// 设置排序和当前分类链接
        /// </summary>
        /// <param name="cid">当前分类ID</param>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        private String GetSortAndLink(Int32 cid, String key)
        {
            //无匹配项时，默认返回
            String getSort = "commissionNum_desc";


            // The sales tab is highlighted by default. Each case below except the first clears
            // s1's class and highlights its own tab, so an added case must do the same.
            s1.Attributes.Add("class", "cur cd");

            // Each tab URL carries the current key and cid with that tab's sort number, so
            // changing the sort keeps the search and category.
            s1.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.commissionNum_desc) + "'>销量</a>";
            s2.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.price_asc) + "'>价格</a>";
            s3.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.credit_desc) + "'>信用</a>";
            s4.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.delistTime_desc) + "'>新品</a>";
            s5.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.commissionRate_desc) + "'>推荐</a>";
            s6.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.commissionVolume_desc) + "'>热点</a>";
            s7.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.delistTime_asc) + "'>上架时间</a>";
            // The default pager format uses the default sort. Each case below replaces it, so
            // later pages keep the chosen order.
            ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.commissionNum_desc);


            // A missing or empty sort keeps the default tabs and sort string set above.
            if (Request["sort"] == null) { return getSort; }
            if (string.IsNullOrEmpty(Request["sort"])) { return getSort; }



            // A number that matches no case falls out of the switch to the default sort, and the
            // tabs stay as written above.
            switch (Tools.dfStrToInt32(Request["sort"]))
            {
                case (int)TaobaoSortEnum.commissionNum_desc:
                    {
                        return "commissionNum_desc";
                    }
                case (int)TaobaoSortEnum.price_asc:
                    {
                        getSort = "price_asc";
                        s1.Attributes.Add("class", "");
                        s2.Attributes.Add("class", "cur");
                        // While price ascending is active, the price tab links to price
                        // descending, so a second click flips the order.
                        s2.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.price_desc) + "'>价格</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.price_asc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.price_desc:
                    {
                        getSort = "price_desc";
                        s1.Attributes.Add("class", "");
                        s2.Attributes.Add("class", "desc");
                        s2.InnerHtml = "<a href='" + UrlWrite.SetSearch(key, cid, (int)TaobaoSortEnum.price_asc) + "'>价格</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.price_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.credit_desc:
                    {
                        getSort = "credit_desc";
                        s1.Attributes.Add("class", "");
                        s3.Attributes.Add("class", "cur");
                        // The active tab links to '#', so clicking it again does not reload the
                        // page.
                        s3.InnerHtml = "<a href='#'>信用</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.credit_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.delistTime_desc:
                    {
                        getSort = "delistTime_desc";
                        s1.Attributes.Add("class", "");
                        s4.Attributes.Add("class", "cur");
                        s4.InnerHtml = "<a href='#'>新品</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.delistTime_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.commissionRate_desc:
                    {
                        getSort = "commissionRate_desc";
                        s1.Attributes.Add("class", "");
                        s5.Attributes.Add("class", "cur");
                        s5.InnerHtml = "<a href='#'>推荐</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.commissionRate_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.commissionVolume_desc:
                    {
                        getSort = "commissionVolume_desc";
                        s1.Attributes.Add("class", "");
                        s6.Attributes.Add("class", "cur");
                        s6.InnerHtml = "<a href='#'>热点</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.commissionVolume_desc);
                        return getSort;
                    }
                case (int)TaobaoSortEnum.delistTime_asc:
                    {
                        getSort = "delistTime_asc";
                        s1.Attributes.Add("class", "");
                        s7.Attributes.Add("class", "cur");
                        s7.InnerHtml = "<a href='#'>上架时间</a>";
                        ucPageNo.LinkFormat = UrlWrite.SetSearchPage(key, cid, (int)TaobaoSortEnum.delistTime_asc);
                        return getSort;
                    }
            }
            return "commissionNum_desc";

        }

        /// <summary>
        /// Builds one API request from the category, keyword, sort and raw page number, binds the
        /// returned DataSet, and either configures the pager or switches to the no-results panel.
        /// </summary>
        private void BindTaobao(Int32 cid, String key)
        {
            TaoBaoKe tbk = new TaoBaoKe();
            tbk.Cid = cid.ToString();
            // An empty keyword is sent as a single space. A null keyword is passed through
            // unchanged.
            tbk.Keyword = key == string.Empty ? " " : key;
            // GetSortAndLink has to run here, before the request, because it gives the sort
            // string. It also sets ucPageNo.LinkFormat, which the pager uses when it renders.
            tbk.Sort = GetSortAndLink(cid, key);
            // The page number is passed raw from the query string, while the pager below clamps it
            // to at least 1.
            tbk.Page_no = Request["page"];
            tbk.Page_size = "24";

            int TotalResults = 0;

            // TotalResults starts at 0 and receives the API's total through the out parameter. The
            // returned DataSet feeds the repeater directly.
            DataSet ds = tbk.GetItemsGet(tbk, out TotalResults);

            // Unlike the category page, the total row count here comes from the API.
            ucPageNo.TotalRows = TotalResults;
            rptList.DataSource = ds;
            rptList.DataBind();


            // The page number and rows per page are set only when at least one row was bound. With
            // no rows, the pager keeps its default 10 rows per page and a page number of 0.
            if (rptList.Items.Count != 0)
            {
                Int32 pageNo = Tools.dfStrToInt32(Request["page"]);
                if (pageNo < 1) { pageNo = 1; }
                ucPageNo.PageNoCount = pageNo;
                // The pager's rows per page must match the Page_size of 24 sent to the API, or the
                // page count would be wrong.
                ucPageNo.RowsPerPage = 24;
            }
            else
            {

                // An empty result hides the list panel and shows the no-results panel, the same as
                // a keyword rejected by ValidGeneral.
                PanNoShow.Visible = true; PanShow.Visible = false;
            }
        }
    }
}
