<%@ Page Title="高中学校" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="HighSchoolEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.HighSchoolEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>省份</th><td><asp:TextBox ID="txtProvince" runat="server" /></td></tr>
        <tr><th>城市</th><td><asp:TextBox ID="txtCity" runat="server" /></td></tr>
        <tr><th>县区</th><td><asp:TextBox ID="txtArea" runat="server" /></td></tr>
        <tr><th>学校名称</th><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
