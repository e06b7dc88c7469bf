<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PaymentList.aspx.cs" Inherits="manage_playgame_PaymentList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>充值订单</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvPaymen" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="管理人"><ItemTemplate><%# GetGM(Eval("GMID").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="游戏及分区"><ItemTemplate><%# GetGame(Eval("gID").ToString(), Eval("AreaID").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="GameUser" HeaderText="游戏账号" />
                <asp:BoundField DataField="Money" HeaderText="金额" />
                <asp:BoundField DataField="PayTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetStatus(Eval("Status").ToString(), Eval("IsHidden").ToString()) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>总金额：<asp:Label ID="Label2" runat="server" /></p>
        <p>共<asp:Label ID="Allnum" runat="server" />条 <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页 每页<asp:Label ID="pagess" runat="server" />条
            转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页</p>
    </form>
</body>
</html>
