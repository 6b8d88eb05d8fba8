<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoBuy.aspx.cs" Inherits="IxdeDor.GoBuy" %>
