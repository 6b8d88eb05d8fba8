// Stand-in for the Taobao open-API server (http://gw.api.taobao.com/router/rest), which no machine
// here reaches. It answers POST /router/rest, the form (or query) that the SDK stand-in and
// Utility.GetPostUrl send, in XML computed from the request and the catalogue in data.json.
// Start it with --urls http://127.0.0.1:PORT; the site's defaultProxy setting sends the API's
// requests to it. See README.md.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Xml.Linq;

// Reads data.json once at start into categories, users, shops and items, filling each item out
// with catalogue defaults and with its seller's credit and shop link, then answers each request by
// filtering that data for the named method and writing it as XML. The sign, app_key and timestamp
// the client sends are not read, so a wrong signature still gets data, whereas the real Taobao
// gateway rejects a request whose signature does not match.
JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
List<JsonObject> cats = data["item_cats"].AsArray().Select(n => n.AsObject()).ToList();
List<JsonObject> users = data["users"].AsArray().Select(n => n.AsObject()).ToList();
List<JsonObject> shops = data["shops"].AsArray().Select(n => n.AsObject()).ToList();
JsonObject defaults = data["item_defaults"].AsObject();
List<JsonObject> items = data["items"].AsArray().Select(n => ItemRecord(n.AsObject())).ToList();
// A series: count items made from one template, {n} standing for each one's num_iid.
foreach (JsonNode series in data["item_series"].AsArray())
{
    for (int k = 0; k < (int)series["count"]; k++)
    {
        string n = ((int)series["first_num_iid"] + k).ToString();
        items.Add(ItemRecord(JsonNode.Parse(series["item"].ToJsonString().Replace("{n}", n)).AsObject()));
    }
}

// An item's record: its own fields, then the catalogue's defaults, then what comes from its seller.
JsonObject ItemRecord(JsonObject item)
{
    JsonObject record = item.DeepClone().AsObject();
    foreach (var field in defaults) Fill(record, field.Key, field.Value);
    Fill(record, "item_location", item["location"]);
    Fill(record, "seller_credit_score", users.FirstOrDefault(u => Text(u["nick"]) == Text(item["nick"]))?["seller_credit"]?["level"]);
    Fill(record, "shop_click_url", shops.FirstOrDefault(s => Text(s["nick"]) == Text(item["nick"]))?["click_url"]);
    return record;
}

void Fill(JsonObject record, string name, JsonNode value)
{
    if (value != null && !record.ContainsKey(name)) record[name] = value.DeepClone();
}

string Text(JsonNode node) => node is JsonValue value && value.TryGetValue(out string s) ? s : node?.ToJsonString();

// Every category at or below cid.
HashSet<string> CatTree(string cid)
{
    HashSet<string> tree = new() { cid };
    for (int before = 0; before != tree.Count;)
    {
        before = tree.Count;
        tree.UnionWith(cats.Where(c => tree.Contains(Text(c["parent_cid"]))).Select(c => Text(c["cid"])));
    }
    return tree;
}

var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/router/rest", async (HttpRequest request) =>
{
    Dictionary<string, string> p = request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
    if (request.HasFormContentType)
    {
        foreach (var f in await request.ReadFormAsync()) p[f.Key] = f.Value.ToString();
    }
    string method = p.GetValueOrDefault("method", "");
    HashSet<string> fields = p.TryGetValue("fields", out string list) ? list.Split(',').ToHashSet() : null;
    string[] Ids(string name) => p.GetValueOrDefault(name, "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    bool Has(JsonObject record, string name, params string[] values) => values.Contains(Text(record[name]));

    XElement Record(string name, JsonObject record) =>
        new(name, record.Where(f => fields == null || fields.Contains(f.Key)).Select(f => Element(f.Key, f.Value)));
    XElement Element(string name, JsonNode value) =>
        value is JsonObject o ? new(name, o.Select(f => Element(f.Key, f.Value))) : new(name, Text(value));
    XElement List(string name, string itemName, IEnumerable<JsonObject> records) =>
        new(name, records.Select(r => Record(itemName, r)));

    XElement root = new(method.Replace("taobao.", "").Replace('.', '_') + "_response");
    switch (method)
    {
        case "taobao.itemcats.get":
            root.Add(List("item_cats", "item_cat", cats.Where(c => p.ContainsKey("parent_cid") ? Has(c, "parent_cid", p["parent_cid"]) : Has(c, "cid", Ids("cids")))));
            break;
        case "taobao.taobaoke.items.get":
            IEnumerable<JsonObject> found = items;
            if (p.TryGetValue("cid", out string cid)) { HashSet<string> tree = CatTree(cid); found = found.Where(i => tree.Contains(Text(i["cid"]))); }
            string keyword = p.GetValueOrDefault("keyword", "").Trim();
            if (keyword != "") found = found.Where(i => Text(i["title"]).Contains(keyword, StringComparison.OrdinalIgnoreCase));
            if (decimal.TryParse(p.GetValueOrDefault("start_price"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal low)) found = found.Where(i => Number(i["price"]) >= low);
            if (decimal.TryParse(p.GetValueOrDefault("end_price"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal high)) found = found.Where(i => Number(i["price"]) <= high);
            string area = p.GetValueOrDefault("area", "").Trim();
            if (area != "") found = found.Where(i => Text(i["item_location"]).Contains(area));
            found = Sort(found, p.GetValueOrDefault("sort", ""));
            int pageNo = Math.Max(1, int.TryParse(p.GetValueOrDefault("page_no"), out int n) ? n : 1);
            int pageSize = int.TryParse(p.GetValueOrDefault("page_size"), out int s) && s > 0 ? s : 40;
            List<JsonObject> all = found.ToList();
            root.Add(List("taobaoke_items", "taobaoke_item", all.Skip((pageNo - 1) * pageSize).Take(pageSize)), new XElement("total_results", all.Count));
            break;
        case "taobao.taobaoke.items.convert":
            root.Add(List("taobaoke_items", "taobaoke_item", items.Where(i => Has(i, "iid", Ids("iids")))));
            break;
        case "taobao.taobaoke.shops.convert":
            // A shop without a click_url is not in the Taobaoke programme and converts to nothing.
            root.Add(List("taobaoke_shops", "taobaoke_shop", shops.Where(sh => Has(sh, "sid", Ids("sids")) && sh["click_url"] != null)));
            break;
        case "taobao.taobaoke.items.detail.get":
            string[] outer = { "click_url", "seller_credit_score", "shop_click_url" };
            root.Add(new XElement("taobaoke_item_details", items.Where(i => Has(i, "num_iid", Ids("num_iids"))).Select(i =>
            {
                XElement detail = Record("taobaoke_item_detail", new JsonObject(outer.Select(o => KeyValuePair.Create(o, i[o]?.DeepClone()))));
                detail.Elements().First().AddAfterSelf(Record("item", new JsonObject(i.Where(f => !outer.Contains(f.Key)).Select(f => KeyValuePair.Create(f.Key, f.Value.DeepClone())))));
                return detail;
            })));
            break;
        case "taobao.item.get":
            root.Add(items.Where(i => Has(i, "nick", p.GetValueOrDefault("nick")) && Has(i, "iid", p.GetValueOrDefault("iid"))).Select(i => Record("item", i)).FirstOrDefault());
            break;
        case "taobao.items.search":
            List<JsonObject> sold = items.Where(i => Has(i, "nick", Ids("nicks"))).ToList();
            root.Add(List("items", "item", sold), new XElement("total_results", sold.Count));
            break;
        case "taobao.shop.get":
            root.Add(shops.Where(sh => Has(sh, "nick", p.GetValueOrDefault("nick"))).Select(sh => Record("shop", sh)).FirstOrDefault());
            break;
        case "taobao.user.get":
            root.Add(users.Where(u => Has(u, "nick", p.GetValueOrDefault("nick"))).Select(u => Record("user", u)).FirstOrDefault());
            break;
        default:
            root = new XElement("error_response", new XElement("code", 22), new XElement("msg", "Invalid method: " + method));
            break;
    }
    return Results.Content("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + root.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});

app.Run();

decimal Number(JsonNode node) => decimal.Parse(Text(node), CultureInfo.InvariantCulture);

// The eight TaobaoSortEnum names, each on its field; the catalogue's order breaks ties.
IEnumerable<JsonObject> Sort(IEnumerable<JsonObject> found, string sort)
{
    Dictionary<string, string> sortFields = new()
    {
        ["commissionNum"] = "commission_num", ["price"] = "price", ["credit"] = "seller_credit_score", ["delistTime"] = "delist_time",
        ["commissionRate"] = "commission_rate", ["commissionVolume"] = "commission_volume",
    };
    string[] parts = sort.Split('_');
    if (parts.Length != 2 || !sortFields.TryGetValue(parts[0], out string field)) return found;
    Func<JsonObject, IComparable> key = field == "delist_time" ? i => Text(i[field]) : i => Number(i[field]);
    return parts[1] == "desc" ? found.OrderByDescending(key) : found.OrderBy(key);
}
