<%@ Page Title="登录" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="RegistrationSystem.Admin.Login" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>用户名</th><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
        <tr><th>密码</th><td><asp:TextBox ID="txtPassWord" runat="server" TextMode="Password" /></td></tr>
    </table>
    <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
</asp:Content>
