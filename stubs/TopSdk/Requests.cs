// Stand-in for the Taobao open-platform SDK's request classes (Taobao.Top.Api.Request): each holds
// the properties TaoBaoAPI sets and names its API method. See README.md.
namespace Taobao.Top.Api.Request
{
    public class ItemcatsGetRequest : TopRequest
    {
        public ItemcatsGetRequest() : base("taobao.itemcats.get") { }
        public uint? ParentCid { get; set; }
        public string Cids { get; set; }
        public string Fields { get; set; }
    }

    public class ItemGetRequest : TopRequest
    {
        public ItemGetRequest() : base("taobao.item.get") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string Iid { get; set; }
    }

    public class ItemsSearchRequest : TopRequest
    {
        public ItemsSearchRequest() : base("taobao.items.search") { }
        public string Fields { get; set; }
        public string Nicks { get; set; }
    }

    public class UserGetRequest : TopRequest
    {
        public UserGetRequest() : base("taobao.user.get") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
    }

    public class ShopGetRequest : TopRequest
    {
        public ShopGetRequest() : base("taobao.shop.get") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
    }

    public class TaobaokeItemsGetRequest : TopRequest
    {
        public TaobaokeItemsGetRequest() : base("taobao.taobaoke.items.get") { }
        public string Fields { get; set; }
        public string Cid { get; set; }
        public string Nick { get; set; }
        public string Keyword { get; set; }
        public string StartPrice { get; set; }
        public string EndPrice { get; set; }
        public string Area { get; set; }
        public string StartCredit { get; set; }
        public string EndCredit { get; set; }
        public string Sort { get; set; }
        public int? PageNo { get; set; }
        public int? PageSize { get; set; }
    }

    public class TaobaokeItemsConvertRequest : TopRequest
    {
        public TaobaokeItemsConvertRequest() : base("taobao.taobaoke.items.convert") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string Iids { get; set; }
    }

    public class TaobaokeItemsDetailGetRequest : TopRequest
    {
        public TaobaokeItemsDetailGetRequest() : base("taobao.taobaoke.items.detail.get") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string NumIids { get; set; }
    }

    public class TaobaokeShopsConvertRequest : TopRequest
    {
        public TaobaokeShopsConvertRequest() : base("taobao.taobaoke.shops.convert") { }
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string Sids { get; set; }
    }
}
