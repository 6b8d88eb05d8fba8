<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Beauty.aspx.cs" Inherits="IxdeDor.Beauty" %>
<%@ Register Src="~/Controls/Head.ascx" TagName="Head" TagPrefix="uc" %>
<%@ Register Src="~/Controls/Foot.ascx" TagName="Foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>美容</title>
</head>
<body>
    <uc:Head ID="ucHead" runat="server" />
    <h1>美容</h1>
    <uc:Foot ID="ucFoot" runat="server" />
</body>
</html>
