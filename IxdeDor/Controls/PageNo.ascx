<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PageNo.ascx.cs" Inherits="IxdeDor.Controls.PageNo" %>
<div id="PageDiv" runat="server"></div>
