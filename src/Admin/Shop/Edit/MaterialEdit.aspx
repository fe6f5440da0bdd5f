<%@ Page Title="资料" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="MaterialEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Shop.Edit.MaterialEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>标题</th><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><th>学校</th><td><asp:DropDownList ID="ddlCollege" runat="server" /></td></tr>
        <tr><th>文件</th><td><asp:FileUpload ID="fileMaterial" runat="server" /> <asp:Literal ID="litMaterialFile" runat="server" /></td></tr>
        <tr><th>备注</th><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
