<%@ Page Title="院系" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="CollegeFacultyEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.CollegeFacultyEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>学校</th><td><asp:DropDownList ID="ddlSchool" runat="server" /></td></tr>
        <tr><th>院系名称</th><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
