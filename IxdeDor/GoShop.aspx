<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoShop.aspx.cs" Inherits="IxdeDor.GoShop" %>
