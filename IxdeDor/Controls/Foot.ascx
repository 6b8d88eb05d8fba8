<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Foot.ascx.cs" Inherits="IxdeDor.Controls.Foot" %>
<div class="foot">&copy; <%= TaoBaoAPI.Config.siteName %></div>
