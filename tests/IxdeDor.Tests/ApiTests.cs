using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using TaoBaoAPI;
using Xunit;

namespace IxdeDor.Tests
{
    /// <summary>
    /// The library against the running Taobao API stand-in, reached through a proxy set as
    /// web.config's defaultProxy sets the site's.
    /// </summary>
    public class ApiTests
    {
        static ApiTests()
        {
            // Set here, not read from App.config: under Mono that read races with the other
            // test classes' first use of the configuration, and may find no proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:5180", true);
        }

        [Fact]
        public void SignedUrlIsFetchedAndReadAsDataSet()
        {
            SortedList<string, string> parameters = new SortedList<string, string>();
            parameters.Add("method", "taobao.itemcats.get");
            parameters.Add("parent_cid", "16");
            parameters.Add("fields", "cid,parent_cid,name");
            string url = Utility.GetPostUrl("s1", parameters);

            string sign;
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes("s1fieldscid,parent_cid,namemethodtaobao.itemcats.getparent_cid16"));
                sign = System.BitConverter.ToString(hash).Replace("-", "");
            }
            Assert.StartsWith("http://gw.api.taobao.com/router/rest?fields=cid%2cparent_cid%2cname&method=taobao.itemcats.get&parent_cid=16&sign=" + sign, url);

            // Three fetches in a row: each response must be closed, or the third times out.
            for (int i = 0; i < 3; i++)
            {
                XmlDocument xml = Utility.GetXmlDocument(url);
                Assert.NotNull(xml);
                DataTable cats = Utility.GetDataSet("item_cats", xml).Tables["item_cat"];
                Assert.Equal(new[] { "毛针织衫", "连衣裙" }, new[] { cats.Rows[0]["name"], cats.Rows[1]["name"] });
                Assert.NotNull(Utility.GetDataSet(xml));
            }

            // An answer that takes a second is still waited for.
            TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
            slow.Start();
            Task.Run(() =>
            {
                using (TcpClient client = slow.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    stream.Read(new byte[4096], 0, 4096);
                    Thread.Sleep(1000);
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 25\r\nConnection: close\r\n\r\n<itemcats_get_response />");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            XmlDocument slowXml = Utility.GetXmlDocument("http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port + "/router/rest");
            slow.Stop();
            Assert.Equal("itemcats_get_response", slowXml.DocumentElement.Name);
        }

        [Fact]
        public void WrappersFindASellersItemsAndReturnNullForUnknownIds()
        {
            XmlNode items = TaoBaoProd.GetItemsSearch("数码小屋");
            Assert.Equal("items", items.Name);
            Assert.Equal(8, items.ChildNodes.Count);
            Assert.Equal("安卓智能手机 双卡双待", items.FirstChild["title"].InnerText);

            Assert.Null(TaoBaoProd.GetItemGet("数码小屋", "9999"));
            Assert.Null(TaoBaoKe.GetItemsConvert("9999"));
            Assert.Null(TaoBaoShop.GetShopGet("nobody"));
        }
    }
}
