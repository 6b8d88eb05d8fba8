<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Man.aspx.cs" Inherits="IxdeDor.Man" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>男人</title>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <h1>男人</h1>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
