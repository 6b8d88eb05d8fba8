<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BaoBei.aspx.cs" Inherits="IxdeDor.BaoBei" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<%@ Register Src="~/Controls/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Import Namespace="TaoBaoAPI" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title></title>
    <script>
        // 淘宝客链接为 Utility.EncodingString 的 Base64，站内链接以 / 开头
        function go(a) { var u = a.getAttribute("data-url"); location.href = u.charAt(0) == "/" ? u : atob(decodeURIComponent(u)); }
    </script>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <uc:left ID="ucLeft" runat="server" />
    <div class="item">
        <h1><%= title %></h1>
        <img src="<%= pic_path %>" alt="" />
        <ul>
            <li>价格：￥<%= price %></li>
            <li>所在地：<%= location %></li>
            <li>新旧程度：<%= GetStuff(stuff_status) %></li>
            <li>卖家：<%= nick_mj %></li>
            <li>卖家信用：<%= seller_credit %></li>
        </ul>
        <a class="buy" href="javascript:;" data-url="<%= click_url %>" onclick="go(this)">去购买</a>
        <a class="shop" href="javascript:;" data-url="<%= shop_click_url %>" onclick="go(this)">进店逛逛</a>
        <div class="desc"><%= desc %></div>
    </div>
    <asp:Repeater ID="rptHot" runat="server"><HeaderTemplate><h2>热卖宝贝</h2><ul class="hot"></HeaderTemplate>
        <ItemTemplate><li><a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
