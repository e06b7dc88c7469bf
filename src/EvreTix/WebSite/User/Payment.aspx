<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Payment.aspx.cs" Inherits="EvreTix.WebSite.User.Payment" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>管理人申请支付记录</title></head>
<body>
    <form id="form1" runat="server">
        <p>时间：<asp:TextBox ID="startDate" runat="server" /> 至 <asp:TextBox ID="endDate" runat="server" />
            订单号：<asp:TextBox ID="paymentNum" runat="server" /> 分区：<asp:TextBox ID="payArea" runat="server" />
            游戏账号：<asp:TextBox ID="GameNum" runat="server" /> 卡号：<asp:TextBox ID="cardNum" runat="server" />
            <asp:Button ID="search" runat="server" Text="搜索" OnClick="search_Click" /></p>
        <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="paymentNum" HeaderText="订单号" />
                <asp:BoundField DataField="areaName" HeaderText="分区" />
                <asp:BoundField DataField="GameUser" HeaderText="游戏账号" />
                <asp:TemplateField HeaderText="卡号"><ItemTemplate><%# GetCardNum(Eval("CardNum").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Money" HeaderText="金额" />
                <asp:TemplateField HeaderText="结果"><ItemTemplate><%# GetResult(Eval("Status").ToString(), Eval("IsSend").ToString(), Eval("IsChange").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PayTime" HeaderText="时间" />
            </Columns>
        </asp:GridView>
        <p>共<asp:Label ID="Allnum" runat="server" />条 <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页 每页<asp:Label ID="pagess" runat="server" />条
            转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页</p>
    </form>
</body>
</html>
