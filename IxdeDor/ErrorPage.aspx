<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="IxdeDor.ErrorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>出错了</title>
</head>
<body>
    <h1>出错了</h1>
    <p>您访问的页面不存在或暂时无法打开。</p>
    <p><a href="/">返回首页</a></p>
</body>
</html>
