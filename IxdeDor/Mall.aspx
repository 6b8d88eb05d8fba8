<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mall.aspx.cs" Inherits="IxdeDor.Mall" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>商城</title>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <h1>商城</h1>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
