<%@ Page Language="C#" AutoEventWireup="true" Inherits="iWinAllied" %>
