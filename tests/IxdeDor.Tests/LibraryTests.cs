/*
 * Feeds the static helpers of Tools, Utility and UrlWrite fixed inputs, bad ones included, and
 * compares what they return with literal strings and numbers; no test depends on another.
 */
using System;
using System.Collections.Generic;
using TaoBaoAPI;
using Xunit;

namespace IxdeDor.Tests
{
    /// <summary>
    /// Library rules that need no server, the app-key list and UrlWrite's links with
    /// isUrlWrite 0 (settings from App.config).
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void InputAndNumberHelpersCleanTextAndFallBack()
        {
            // The quote is dropped, the angle brackets become the full-width 〈 and 〉, and the
            // outer spaces are trimmed.
            Assert.Equal("a〈b〉c", Tools.dfCheckInput(" a'<b>c "));
            Assert.Equal("", Tools.dfCheckInput(null));
            Assert.Equal("", Tools.dfObjectToStr(null));
            Assert.Equal("5", Tools.dfObjectToStr(" 5 "));
            Assert.Equal("", Tools.dfStrToTrimStr(null));
            Assert.Equal("O''Neil", Tools.dfStrToSQL("O'Neil"));

            Assert.Equal(12, Tools.dfStrToInt32("12"));
            // Text that does not parse, or a number outside the type's range (40000 for Int16, 256
            // for byte), gives 0 instead of an exception.
            Assert.Equal(0, Tools.dfStrToInt32("x"));
            Assert.Equal(0, Tools.dfStrToInt16("40000"));
            Assert.Equal(0, Tools.dfStrToByte("256"));
            Assert.Equal(9000000000L, Tools.dfStrToInt64("9000000000"));
            Assert.Equal(0m, Tools.dfStrToDecimal("abc"));
            Assert.Equal(0d, Tools.dfStrToDouble(null));
            Assert.True(Tools.dfStrToBoolean("True"));
            Assert.False(Tools.dfStrToBoolean("1"));
            Assert.Equal(new DateTime(2000, 1, 1), Tools.dfStrToDateTime("not a date"));
        }

        [Fact]
        public void InterceptStrAndFilterSpanShapeTitles()
        {
            Assert.Equal("abc", Tools.InterceptStr("abcdef", 3));
            // The suffix is added only when the text is actually cut: "abcdef" cut to 3 gets "…",
            // but "abc", already 3 long, comes back as it was.
            Assert.Equal("abc…", Tools.InterceptStr("abcdef", 3, "…"));
            Assert.Equal("abc", Tools.InterceptStr("abc", 3, "…"));
            Assert.Equal("红 女装 外套", Tools.FilterSpan("红<span class=H>女装</span>外套"));
        }

        [Fact]
        public void Base64LinksCheckStrAndDiscount()
        {
            // The bytes of "~~~" are 7E 7E 7E, whose Base64 is "fn5+"; the plus is then
            // URL-encoded as %2B.
            Assert.Equal("fn5%2B", Utility.EncodingString("~~~"));
            string link = Utility.EncodingString("/GoShop.aspx?nick=数码小屋");
            Assert.Equal("/GoShop.aspx?nick=数码小屋", Utility.DecodingString(link.Replace("%2B", "+")));

            Assert.Equal("看 女装 吧", Utility.CheckStr("看 <a href=\"http://x\">女装</a> 吧"));
            Assert.Equal(string.Empty, Utility.CheckStr(null));
            Assert.Equal(11.5, Utility.SetDiscount("1.5", "10"));
        }

        [Fact]
        public void AppKeyListIsSplitOnBars()
        {
            // The configured lists hold two entries split on bars, and the index is zero-based, so
            // 1 picks the second key.
            Assert.Equal(2, Utility.AppKeyCount());
            Assert.Equal("k2", Utility.ArrAppKey(1));
            Assert.Equal("s1", Utility.ArrAppSecret(0));
        }

        [Fact]
        public void UrlWriteGivesQueryLinksWhenRewritingIsOff()
        {
            Assert.Equal("/baobei.aspx?iid=1001", UrlWrite.SetBaoBei("1001"));
            Assert.Equal("/baobei.aspx?iid=1001", UrlWrite.SetBaoBei("衣香丽影", "1001"));
            Assert.Equal("/taobao.aspx?cid=16", UrlWrite.SetCat(16));
            Assert.Equal("/taobao.aspx?cid=16&sort=2", UrlWrite.SetCat(16, 2));
            // The page setters return a format string with {0} where the page number goes, filled
            // here by string.Format.
            Assert.Equal("/taobao.aspx?cid=16&sort=2&page=3", string.Format(UrlWrite.SetCatPage(16, 2), 3));
            // The key is URL-encoded as UTF-8 with lowercase hex, so the space becomes + and 女
            // becomes %e5%a5%b3.
            Assert.Equal("/Search.aspx?key=a+b", UrlWrite.SetSearch("a b"));
            Assert.Equal("/Search.aspx?key=%e5%a5%b3&cid=16", UrlWrite.SetSearch("女", 16));
            Assert.Equal("/Search.aspx?key=x&cid=0&sort=4", UrlWrite.SetSearch("x", 0, 4));
            Assert.Equal("/Search.aspx?key=x&cid=0&sort=4&page=2", string.Format(UrlWrite.SetSearchPage("x", 0, 4), 2));
        }
    }
}
