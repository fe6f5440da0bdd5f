<%@ Page Title="管理员" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="AdminEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.AdminEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>用户名</th><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
        <tr><th>姓名</th><td><asp:TextBox ID="txtRealName" runat="server" /></td></tr>
        <tr><th>密码</th><td><asp:TextBox ID="txtPassWord" runat="server" TextMode="Password" /></td></tr>
        <tr><th>手机号</th><td><asp:TextBox ID="txtPhone" runat="server" /></td></tr>
        <tr><th>角色</th><td><asp:RadioButtonList ID="rdRole" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True">超级管理员</asp:ListItem><asp:ListItem Value="2">学校管理员</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>学校</th><td><asp:DropDownList ID="ddlSchool" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
