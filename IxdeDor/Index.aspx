<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="IxdeDor.Index" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<%@ Import Namespace="TaoBaoAPI" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title></title>
    <meta name="keywords" content=<%= web_keyword %> />
    <meta name="description" content=<%= web_description %> />
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <asp:Repeater ID="rptHot" runat="server"><HeaderTemplate><h2>海量优惠</h2><ul class="hot"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptNvZhuang" runat="server"><HeaderTemplate><h2>女装</h2><ul class="nvzhuang"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptShuma" runat="server"><HeaderTemplate><h2>数码</h2><ul class="shuma"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptXie" runat="server"><HeaderTemplate><h2>鞋包</h2><ul class="xie"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptMeiRong" runat="server"><HeaderTemplate><h2>美容</h2><ul class="meirong"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptJiaDian" runat="server"><HeaderTemplate><h2>家电</h2><ul class="jiadian"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <asp:Repeater ID="rptMuYing" runat="server"><HeaderTemplate><h2>母婴</h2><ul class="muying"></HeaderTemplate>
        <ItemTemplate><li><%# GetCount() %>. <a href="<%# UrlWrite.SetBaoBei(Eval("num_iid").ToString()) %>"><img src="<%# Eval("pic_url") %>" alt="" /><%# Eval("title") %></a> ￥<%# Eval("price") %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate></asp:Repeater>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
