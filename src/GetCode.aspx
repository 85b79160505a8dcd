<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.GetCode" %>
