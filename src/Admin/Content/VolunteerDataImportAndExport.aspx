<%@ Page Title="志愿者数据导入导出" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="VolunteerDataImportAndExport.aspx.cs" Inherits="RegistrationSystem.Admin.Content.VolunteerDataImportAndExport" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <wf:StatusMessage ID="Status" runat="server" />
    <p>
        <asp:Button ID="btnExport" runat="server" Text="导出志愿者" OnClick="btnExport_Click" />
        <asp:Button ID="btnTemplate" runat="server" Text="下载导入模板" OnClick="btnTemplate_Click" />
    </p>
    <div class="import-pop">
        <asp:FileUpload ID="uploadFile" runat="server" />
        <asp:Button ID="btnImport" runat="server" Text="导入" OnClick="btnImport_Click" />
    </div>
</asp:Content>
