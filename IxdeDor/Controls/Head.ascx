<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Head.ascx.cs" Inherits="IxdeDor.Controls.Head" %>
<div class="head">
    <a href="/">淘货网</a>
    <form action="/Search.aspx" method="get">
        <input type="text" name="key" value="<%= HttpUtility.HtmlAttributeEncode(key) %>" />
        <button id="btnSearch" runat="server" type="submit">搜索</button>
    </form>
    <ul class="nav">
        <li><a href="/">首页</a></li>
        <li><a href="/TaoBaoHot.aspx">淘宝热卖</a></li>
        <li><a href="/Lady.aspx">女人</a></li>
        <li><a href="/Man.aspx">男人</a></li>
        <li><a href="/Baby.aspx">母婴</a></li>
        <li><a href="/Beauty.aspx">美容</a></li>
        <li><a href="/Digital.aspx">数码</a></li>
        <li><a href="/Electric.aspx">家电</a></li>
        <li><a href="/Jewelry.aspx">珠宝</a></li>
        <li><a href="/Food.aspx">食品</a></li>
        <li><a href="/Mall.aspx">商城</a></li>
        <li><a href="/TaiWan.aspx">台湾馆</a></li>
        <li><a href="/Channelfy.aspx">频道</a></li>
        <li><a href="/FenLei.aspx">分类</a></li>
        <li><a href="/Other.aspx">其它</a></li>
    </ul>
</div>
