<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Controls.Upd4235" %>
