<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="IxdeDor.Search" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<%@ Register Src="~/Controls/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/Controls/PageNo.ascx" TagName="PageNo" TagPrefix="uc" %>
<%@ Import Namespace="TaoBaoAPI" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>搜索</title>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <div class="crumb"><a href="/">首页</a> &gt; 搜索：<%= HttpUtility.HtmlEncode(key) %></div>
    <div id="PanShow" runat="server">
        <uc:left ID="ucLeft" runat="server" />
        <ul class="sort">
            <li id="s1" runat="server"></li>
            <li id="s2" runat="server"></li>
            <li id="s3" runat="server"></li>
            <li id="s4" runat="server"></li>
            <li id="s5" runat="server"></li>
            <li id="s6" runat="server"></li>
            <li id="s7" runat="server"></li>
        </ul>
        <asp:Repeater ID="rptList" runat="server"><HeaderTemplate><ul class="list"></HeaderTemplate>
            <ItemTemplate><li><a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
            <FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <uc:PageNo ID="ucPageNo" runat="server" />
    </div>
    <div id="PanNoShow" runat="server" visible="false">没有找到相关宝贝。</div>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
