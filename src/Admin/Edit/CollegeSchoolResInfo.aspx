<%@ Page Title="报名信息设置" Language="C#" MasterPageFile="~/Admin/MasterPage/Site.Master" AutoEventWireup="true" CodeBehind="CollegeSchoolResInfo.aspx.cs" Inherits="RegistrationSystem.Admin.Edit.CollegeSchoolResInfo" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <wf:StatusMessage ID="Status" runat="server" />
    <table class="edit-form">
        <tr><th>学校名称</th><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true" /></td></tr>
        <tr><th>姓名</th><td><asp:RadioButtonList ID="rdName" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>学号</th><td><asp:RadioButtonList ID="rdStudentCode" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>手机号</th><td><asp:RadioButtonList ID="rdPhone" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>QQ</th><td><asp:RadioButtonList ID="rdQQ" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>微信</th><td><asp:RadioButtonList ID="rdWeiXin" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>邮箱</th><td><asp:RadioButtonList ID="rdEmail" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>身份证</th><td><asp:RadioButtonList ID="rdCardID" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>目标地区</th><td><asp:RadioButtonList ID="rdArea" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>目标高中</th><td><asp:RadioButtonList ID="rdHighSchool" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>申请队长</th><td><asp:RadioButtonList ID="rdCaptain" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>开放报名</th><td><asp:RadioButtonList ID="rdStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Button ID="btnAddQuestion" runat="server" Text="添加问题" OnClick="btnAddQuestion_Click" />
            <asp:Repeater ID="rt_List" runat="server" OnItemCommand="rt_List_ItemCommand">
                <ItemTemplate>
                    <div>
                        <asp:TextBox ID="txtQues" runat="server" Text='<%# Eval("Question") %>' Width="400" />
                        <asp:Button ID="btnDelete" runat="server" Text="删除" CommandName="Delete" CommandArgument='<%# Container.ItemIndex %>' />
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hidID" runat="server" />
</asp:Content>
