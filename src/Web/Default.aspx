<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="GarteDor.Layers.Application.BaseClasses.BasePage" %>
<%@ Register TagPrefix="gd" Namespace="GarteDor.Frame.Modules" Assembly="GarteDor.Frame.Modules" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <gd:PageHeader ID="PageHeader" HtmlTag="H1" AutoHideInHome="true" runat="server" />
    <gd:PageDate ID="PageDate" runat="server" />
    <gd:PageContent ID="PageContent" runat="server" />
    <gd:Slider ID="Slider" Type="PageImages" runat="server" />
    <gd:SubMenu ID="SubMenu" ListID="filter" SelectedClass="selected" runat="server" />
    <gd:PageGallery ID="PageGallery" View="Grid" ListCssClass="gallery" ListItemCssClass="item" runat="server" />
    <gd:StarRate ID="StarRate" runat="server" />
    <gd:Comments ID="Comments" runat="server" />
    <gd:TwitterButton ID="TwitterButton" runat="server" />
    <gd:FacebookButton ID="FacebookButton" runat="server" />
</asp:Content>
