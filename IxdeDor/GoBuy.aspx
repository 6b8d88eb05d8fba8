<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoBuy.ashx.cs" Inherits="IxdeDor.GoBuy" %>
