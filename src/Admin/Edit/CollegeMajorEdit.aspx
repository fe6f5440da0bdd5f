<%@ Page Title="专业" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="CollegeMajorEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.CollegeMajorEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <wf:StatusMessage ID="Status" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <table class="edit-form">
                <tr><th>学校</th><td><asp:DropDownList ID="ddlSchool" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSchool_SelectedIndexChanged" /></td></tr>
                <tr><th>院系</th><td><asp:DropDownList ID="ddlFaculty" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <table class="edit-form">
        <tr><th>专业名称</th><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
