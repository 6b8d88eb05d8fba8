using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using TaoBaoAPI;
using Xunit;

namespace IxdeDor.Tests
{
    /// <summary>
    /// The pages of the started site over HTTP, with the Taobao API stand-in's catalogue.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// Between keeps the opening ul tag, which holds no item link, so counting ids in the
        /// result counts only listed items.
        /// </summary>
        static string List(string html)
        {
            return Site.Between(html, "<ul class=\"list\">", "</ul>");
        }

        static decimal[] Prices(string html)
        {
            // Each price is a ￥ followed by digits and dots, parsed with the invariant culture so
            // that the dot is the decimal point.
            return Regex.Matches(List(html), @"￥([\d.]+)").Cast<Match>().Select(m => decimal.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        static string Link(string html, string cssClass)
        {
            // Buy and shop links keep their target in a data-url attribute, with href set to
            // javascript:; so only script follows them.
            string url = Regex.Match(html, "class=\"" + cssClass + "\" href=\"javascript:;\" data-url=\"([^\"]*)\"").Groups[1].Value;
            // A target that does not start with / is taken as URL-encoded Base64 and turned back
            // into the plain URL; a relative target comes back as it is.
            return url.StartsWith("/") ? url : Utility.DecodingString(HttpUtility.UrlDecode(url));
        }

        [Fact]
        public void HomePageListsEachSectionFromItsCategory()
        {
            string html = Site.Page("/");
            Assert.Contains("<meta name=\"keywords\" content=\"淘宝,导购,女装,数码,鞋包,美容,家电,母婴\" />", html);
            Assert.Contains("淘货网 - 淘宝导购，要啥有啥", html);
            Assert.Equal(9, Site.ItemIds(Site.Between(html, "class=\"hot\"", "</ul>")).Length);
            // Each section pairs its CSS class with the prefix of its items' ids, so every item in
            // the nvzhuang block must have an id beginning with 10.
            string[][] sections = { new[] { "nvzhuang", "10" }, new[] { "shuma", "20" }, new[] { "xie", "30" }, new[] { "meirong", "40" }, new[] { "jiadian", "50" }, new[] { "muying", "60" } };
            foreach (string[] section in sections)
            {
                string[] ids = Site.ItemIds(Site.Between(html, "class=\"" + section[0] + "\"", "</ul>"));
                Assert.NotEmpty(ids);
                Assert.All(ids, id => Assert.StartsWith(section[1], id));
            }
            Assert.Contains("<li>23. <a href=\"/baobei-600", html);
        }

        [Fact]
        public void CategoryPageListsSortsFiltersAndPages()
        {
            string html = Site.Page("/TaoBao.aspx?cid=16");
            // The first page of a category is full at 24 items.
            Assert.Equal(24, Site.ItemIds(List(html)).Length);
            Assert.Contains("&gt; 女装/女士精品</div>", html);
            Assert.Contains("<a href=\"/taobao-50000697/\">毛针织衫</a>", html);
            Assert.Contains("<a href=\"/taobao-50008898/\">打底衫</a>", html);

            // Sort 2 is price_asc in TaobaoSortEnum, so the prices must already be in ascending
            // order.
            decimal[] ascending = Prices(Site.Page("/TaoBao.aspx?cid=16&sort=2"));
            Assert.Equal(ascending.OrderBy(p => p), ascending);
            Assert.Equal(24, ascending.Length);

            // sp and ep are the lowest and highest price; InRange is inclusive, so 100 and 200
            // themselves pass.
            decimal[] filtered = Prices(Site.Page("/TaoBao.aspx?cid=16&sp=100&ep=200"));
            Assert.NotEmpty(filtered);
            Assert.All(filtered, p => Assert.InRange(p, 100m, 200m));

            string second = Site.Page("/TaoBao.aspx?cid=50010850");
            // A subcategory shows its parent as a link in the breadcrumb and still lists the
            // sibling categories under that parent.
            Assert.Contains("<a href='/taobao-16/'>女装/女士精品</a> > 连衣裙", second);
            Assert.Contains("<a href=\"/taobao-50000697/\">毛针织衫</a>", second);

            // The pager counts 24 items a page: 3960 rows make 165 pages, 6 before and 5 after.
            string pager = Site.Between(Site.Page("/TaoBao.aspx?cid=16&page=10"), "PageDiv", "</div>");
            // The links run from 4 to 15 around page 10; with no sort given, the 1 in taobao-16-1
            // is the sort the page falls back to.
            Assert.Contains("<a href=\"/taobao-16-1/p4\">4</a> <a href=\"/taobao-16-1/p5\">5</a>", pager);
            Assert.Contains("<span class=\"pagecur\">10</span> <a href=\"/taobao-16-1/p11\">11</a>", pager);
            // The next-page link after the last number points to page 11, one past the current
            // page.
            Assert.Contains("<a href=\"/taobao-16-1/p15\">15</a> <a href=\"/taobao-16-1/p11\">下一页</a>", pager);
            // On the last page the next-page label is a plain span, not a link.
            Assert.Contains("<span class=\"pagecur\">165</span> <span class=\"pagecur\">下一页</span>", Site.Page("/TaoBao.aspx?cid=16&page=165"));
        }

        [Fact]
        public void CategoryCacheKeepsCategoryPageAndPriceFilterApart()
        {
            Assert.Equal(24, Site.ItemIds(List(Site.Page("/TaoBao.aspx?cid=16&page=2"))).Length);
            // cid 162 starts with the same digits as 16 but must not be served 16's cached list;
            // it has no items.
            Assert.Empty(Site.ItemIds(List(Site.Page("/TaoBao.aspx?cid=162"))));

            // The second visit hits the data cache under another static file name.
            Assert.Contains("/TaoBao-16--100-300/p2", Site.Page("/TaoBao.aspx?cid=16&sp=100&ep=300"));
            // The same three parameters in another order; the pager links still read
            // TaoBao-16--100-300, the empty slot standing for the sort that was not given.
            Assert.Contains("/TaoBao-16--100-300/p2", Site.Page("/TaoBao.aspx?ep=300&sp=100&cid=16"));
        }

        [Fact]
        public void SearchFindsItemsOrShowsNoResultPanel()
        {
            string html = Site.Page("/Search.aspx?key=" + HttpUtility.UrlEncode("秋冬款"));
            Assert.Equal(24, Site.ItemIds(List(html)).Length);
            string pager = Site.Between(html, "PageDiv", "</div>");
            // With 24 a page, a link to page 2 and none to page 3 means the key matches between 25
            // and 48 items.
            Assert.Contains(">2</a>", pager);
            Assert.DoesNotContain(">3</a>", pager);

            // A blank line in the word list blocks nothing.
            string words = Path.Combine(Site.Root, "App_Data", "mingan.txt");
            byte[] list = File.ReadAllBytes(words);
            try
            {
                // Two CRLF pairs add two empty lines to the end of the list; finally restores the
                // original bytes even when an assertion fails.
                File.WriteAllBytes(words, list.Concat(new byte[] { 13, 10, 13, 10 }).ToArray());
                Assert.Equal(24, Site.ItemIds(List(Site.Page("/Search.aspx?key=" + HttpUtility.UrlEncode("秋冬款")))).Length);
                // Both keys must give the no-result panel and no list panel.
                foreach (string key in new[] { "赌博", "没有这种东西" })
                {
                    string none = Site.Page("/Search.aspx?key=" + HttpUtility.UrlEncode(key));
                    Assert.Contains("<div id=\"PanNoShow\">", none);
                    Assert.DoesNotContain("id=\"PanShow\"", none);
                }
            }
            finally
            {
                File.WriteAllBytes(words, list);
            }

            string q = Site.Page("/Search.aspx?key=" + HttpUtility.UrlEncode("秋冬款") + "&q=" + HttpUtility.UrlEncode("手机"));
            // q narrows the search: of the 秋冬款 items only 2002 and 2001 also match 手机, listed in
            // that order.
            Assert.Equal(new[] { "2002", "2001" }, Site.ItemIds(List(q)));
        }

        [Fact]
        public void ItemPageShowsTaobaokeItemWithLinksOrGoesHome()
        {
            string html = Site.Page("/BaoBei.aspx?iid=1027");
            Assert.Contains("碎花雪纺连衣裙 - 连衣裙 - 淘货网", html);
            // The hot block beside item 1027 lists items 1027 and 1028.
            Assert.Equal(new[] { "1027", "1028" }, Site.ItemIds(Site.Between(html, "class=\"hot\"", "</ul>")));
            // Found as a Taobaoke item, 1027 gets buy and shop links that are the catalogue's
            // click URLs themselves.
            Assert.Equal("http://s.click.example.com/t?e=1027", Link(html, "buy"));
            Assert.Equal("http://s.click.example.com/shop?sid=5001", Link(html, "shop"));

            // Without a shop click URL the shop link goes through GoShop with a Base64 nick.
            string shop = Link(Site.Page("/BaoBei.aspx?iid=2001"), "shop");
            Assert.StartsWith("/GoShop.aspx?nick=", shop);
            // Following GoShop gives a redirect to the seller's shop click URL.
            Assert.Equal("http://s.click.example.com/shop?sid=5002", Site.Get(shop).Item2);

            // These ids get no item page; the answer is a redirect to /index.aspx.
            Assert.Equal("/index.aspx", Site.Get("/BaoBei.aspx?iid=1028").Item2);
            Assert.Equal("/index.aspx", Site.Get("/BaoBei.aspx?iid=1026").Item2);
        }

        [Fact]
        public void ItemPageSellerPathShowsCatalogueItemAndCredit()
        {
            string nick = Utility.EncodingString("衣香丽影");
            // A Base64 nick takes the seller path: title and credit come from the seller's item
            // and record, and both links go through GoBuy and GoShop instead of click URLs.
            string html = Site.Page("/BaoBei.aspx?iid=1003&nick=" + nick);
            Assert.Contains("<h1>高领针织衫 秋冬款03</h1>", html);
            Assert.Contains("<li>卖家信用：12</li>", html);
            Assert.Equal("/GoBuy.aspx?iid=1003", Link(html, "buy"));
            Assert.Equal("/GoShop.aspx?nick=" + nick, Link(html, "shop"));
        }

        [Fact]
        public void BuyLinkRedirectsToClickUrlOrHome()
        {
            // An id with a click URL redirects to it; the unknown 9999 goes to the site root.
            Assert.Equal("http://s.click.example.com/t?e=2001", Site.Get("/GoBuy.aspx?iid=2001").Item2);
            Assert.Equal("/", Site.Get("/GoBuy.aspx?iid=9999").Item2);
        }

        [Fact]
        public void ShopLinkRedirectsToClickUrlOrBack()
        {
            Assert.Equal("http://s.click.example.com/shop?sid=5002", Site.Get("/GoShop.aspx?nick=" + Utility.EncodingString("数码小屋")).Item2);
            // An unknown nick sends the visitor back to the Referer.
            Assert.Equal(Site.Url + "/Lady.aspx", Site.Get("/GoShop.aspx?nick=" + Utility.EncodingString("nobody"), referer: Site.Url + "/Lady.aspx").Item2);
            // A shop outside the Taobaoke programme converts to nothing: back as well.
            Assert.Equal(Site.Url + "/Lady.aspx", Site.Get("/GoShop.aspx?nick=" + Utility.EncodingString("小巷杂货"), referer: Site.Url + "/Lady.aspx").Item2);
        }

        [Fact]
        public void ChannelPagesOpenWithHeaderAndFooter()
        {
            string[] pages = { "Baby", "Beauty", "Channelfy", "Digital", "Electric", "FenLei", "Food", "Jewelry", "Lady", "Mall", "Man", "Other", "TaiWan", "TaoBaoHot" };
            foreach (string page in pages)
            {
                string html = Site.Page("/" + page + ".aspx");
                // The search button's id comes from the shared header control, so its presence
                // shows the header was rendered on each page.
                Assert.Contains("<button id=\"ucHead_btnSearch\"", html);
                Assert.Contains("<div class=\"foot\">&copy; 淘货网</div>", html);
            }
        }

        [Fact]
        public void MissingPageEndsOnErrorPage()
        {
            Tuple<int, string, string> missing = Site.Get("/missing.aspx");
            // A missing page is answered with a 302 to the error page, not with a 404, and that
            // page links home.
            Assert.Equal(302, missing.Item1);
            Assert.StartsWith("/ErrorPage.aspx", missing.Item2);
            Assert.Contains("<a href=\"/\">返回首页</a>", Site.Page(missing.Item2));
        }

        [Fact]
        public void HeaderSearchesEchoesKeyAndShowsOnlyBannerOnForeignHost()
        {
            // The key from the query string is put back into the search box HTML-encoded, &
            // becoming &amp;.
            Assert.Contains("<input type=\"text\" name=\"key\" value=\"a&amp;b\" />", Site.Page("/Lady.aspx?key=a%26b"));
            Assert.Contains("<form action=\"/Search.aspx\" method=\"get\">", Site.Page("/Lady.aspx"));
            // An empty key still fills a page of 24 items.
            Assert.Equal(24, Site.ItemIds(List(Site.Page("/Search.aspx?key="))).Length);

            // Under another Host name the site sends only a banner text and none of the page's
            // markup.
            string banner = Site.Get("/Lady.aspx", host: "other.example").Item3;
            Assert.StartsWith("ellelor(www.ixdedor.com)", banner);
            Assert.DoesNotContain("<h1>", banner);
        }

        [Fact]
        public void PagesAreServedFromCacheFileOnSecondRequest()
        {
            string file = Path.Combine(Site.Root, "CacheFile", "taobao__cid=1512_cache=1.html");
            // Deleting the file first means the next request has to build the page and write the
            // file.
            File.Delete(file);
            Assert.Contains("安卓智能手机", Site.Page("/TaoBao.aspx?cid=1512&cache=1"));
            Assert.True(File.Exists(file));
            // Overwriting the file shows that the following request is answered from it, not
            // rendered again.
            File.WriteAllText(file, "<p>from CacheFile</p>");
            Assert.Equal("<p>from CacheFile</p>", Site.Page("/TaoBao.aspx?cid=1512&cache=1"));
            // A form posted back to the page is processed, not answered from the file.
            Tuple<int, string, string> posted = Site.Get("/TaoBao.aspx?cid=1512&cache=1", form: "key=x");
            Assert.Equal(200, posted.Item1);
            Assert.Contains("安卓智能手机", posted.Item3);

            // A page in a subfolder is saved under the same subfolder of CacheFile.
            string page = Path.Combine(Site.Root, "Controls", "CacheTest.aspx");
            try
            {
                // A throwaway page inheriting the cache base class is written into Controls and
                // deleted again in finally.
                File.WriteAllText(page, "<%@ Page Language=\"C#\" Inherits=\"StaticFileCachePageBase\" %><p>in a subfolder</p>");
                Assert.Equal("<p>in a subfolder</p>", Site.Page("/Controls/CacheTest.aspx"));
                // Folder and file name of the saved copy are in lower case.
                Assert.True(File.Exists(Path.Combine(Site.Root, "CacheFile", "controls", "cachetest.html")));
            }
            finally
            {
                File.Delete(page);
            }
        }

        [Fact]
        public void CleanUrlsReachTheirPages()
        {
            // The clean forms: baobei-ID.html is the item page, taobao-CID-SORT/ the category, a
            // trailing pN page N, and TaoBao-CID-SORT-LOW-HIGH adds the price range.
            Assert.Contains("<h1>碎花雪纺连衣裙</h1>", Site.Page("/baobei-1027.html"));
            Assert.Contains("&gt; 女装/女士精品</div>", Site.Page("/taobao-16/"));
            Assert.Contains("<li id=\"s2\" class=\"cur\">", Site.Page("/taobao-16-2/"));
            Assert.Contains("<span class=\"pagecur\">2</span>", Site.Page("/taobao-16-2/p2"));
            string priced = Site.Page("/TaoBao-16-2-0-300/p2");
            Assert.Contains("<span class=\"pagecur\">2</span>", priced);
            Assert.All(Prices(priced), p => Assert.InRange(p, 0m, 300m));
            // Pager links on a filtered page keep that same clean form.
            Assert.Contains("<a href=\"/TaoBao-16-2-0-300/p3\">3</a>", priced);

            string key = HttpUtility.UrlEncode("秋冬款 x-1");
            // A key containing a hyphen still arrives whole, with only a cid after it or with cid
            // and sort.
            Assert.Contains("搜索：秋冬款 x-1</div>", Site.Page("/s/" + key + "-0/"));
            Assert.Contains("搜索：秋冬款 x-1</div>", Site.Page("/s/" + key + "-16-3/p2"));
            // Sort 3 is price_desc and marks the second sort tab with class desc; the second page
            // holds the 2 items left after the first 24.
            Assert.Contains("<li id=\"s2\" class=\"desc\">", Site.Page("/s/" + HttpUtility.UrlEncode("秋冬款") + "-16-3/"));
            decimal[] secondPage = Prices(Site.Page("/s/" + HttpUtility.UrlEncode("秋冬款") + "-16-3/p2"));
            Assert.Equal(2, secondPage.Length);
            Assert.Equal(secondPage.OrderByDescending(p => p), secondPage);

            // The .aspx addresses, in lower case as well, still work alongside the clean ones.
            Assert.Contains("淘货网 - 淘宝导购", Site.Page("/index.aspx"));
            Assert.Contains("&gt; 女装/女士精品</div>", Site.Page("/taobao.aspx?cid=16"));
            Assert.Contains("<h1>碎花雪纺连衣裙</h1>", Site.Page("/baobei.aspx?iid=1027"));
        }

        [Fact]
        public void PagesAreSavedToFilesAndFetched()
        {
            string saved = Path.GetTempFileName(), created = Path.GetTempFileName();
            Tools.CreateHtml(Site.Url + "/Man.aspx", created);
            Assert.Contains("<h1>男人</h1>", File.ReadAllText(created));
            // Three of each in a row: each response must be closed, or the third times out.
            for (int i = 0; i < 3; i++)
            {
                Assert.True(AspxToHtml.ToHtml(Site.Url + "/Lady.aspx", saved));
                Assert.Contains("<h1>女人</h1>", File.ReadAllText(saved));
                Assert.Contains("<h1>美容</h1>", AspxToHtml.getWebHtml(Site.Url + "/Beauty.aspx"));
            }
            // CreateHtml does not create a missing folder: a path under a folder that does not
            // exist throws DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => Tools.CreateHtml(Site.Url + "/Man.aspx", Path.Combine(saved + ".missing", "x.html")));
        }
    }
}
