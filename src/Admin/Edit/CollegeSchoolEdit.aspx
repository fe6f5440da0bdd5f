<%@ Page Title="学校信息" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="CollegeSchoolEdit.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.CollegeSchoolEdit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>学校名称</th><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
        <tr><th>Logo</th><td><asp:FileUpload ID="fileLogo" runat="server" />
            <asp:Image ID="imgLogo" runat="server" Visible="false" Height="60" />
            <asp:Button ID="btnLogo" runat="server" Text="删除" Visible="false" OnClick="btnLogo_Click" /></td></tr>
        <tr><th>Banner</th><td><asp:FileUpload ID="fileBanner" runat="server" />
            <asp:Image ID="imgBanner" runat="server" Visible="false" Height="60" />
            <asp:Button ID="btnBanner" runat="server" Text="删除" Visible="false" OnClick="btnBanner_Click" /></td></tr>
        <tr><th>微信公众号</th><td><asp:TextBox ID="txtWeiXin" runat="server" /></td></tr>
        <tr><th>公众号二维码</th><td><asp:FileUpload ID="fileEwmImg" runat="server" />
            <asp:Image ID="imgEwmImg" runat="server" Visible="false" Height="60" />
            <asp:Button ID="btnEwmImg" runat="server" Text="删除" Visible="false" OnClick="btnEwmImg_Click" /></td></tr>
        <tr><th>公众号链接</th><td><asp:TextBox ID="txtWeiXinUrl" runat="server" /></td></tr>
        <tr><th>状态</th><td><asp:RadioButtonList ID="rdStatus" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>创建时间</th><td><asp:TextBox ID="txtCreateDate" runat="server" ReadOnly="true" /></td></tr>
        <tr><th>更新时间</th><td><asp:TextBox ID="txtUpdateDate" runat="server" ReadOnly="true" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
