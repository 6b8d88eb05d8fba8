<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="left.ascx.cs" Inherits="IxdeDor.Controls.left" %>
<%@ Import Namespace="TaoBaoAPI" %>
<ul class="left">
    <li><a href="<%= UrlWrite.SetCat(16) %>">女装</a></li>
    <li><a href="<%= UrlWrite.SetCat(1512) %>">数码</a></li>
    <li><a href="<%= UrlWrite.SetCat(50010388) %>">鞋包</a></li>
    <li><a href="<%= UrlWrite.SetCat(1801) %>">美容</a></li>
    <li><a href="<%= UrlWrite.SetCat(50012100) %>">家电</a></li>
    <li><a href="<%= UrlWrite.SetCat(50008165) %>">母婴</a></li>
</ul>
