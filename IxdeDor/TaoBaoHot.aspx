<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaoBaoHot.aspx.cs" Inherits="IxdeDor.TaoBaoHot" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>淘宝热卖</title>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <h1>淘宝热卖</h1>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
