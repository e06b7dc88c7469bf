<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Ship.aspx.cs" Inherits="manage_playgame_Ship" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>佣金结算</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvPay" runat="server" AutoGenerateColumns="false" DataKeyNames="UserID">
            <Columns>
                <asp:BoundField DataField="UserID" HeaderText="ID" />
                <asp:TemplateField HeaderText="管理人"><ItemTemplate><%# GetName(Convert.ToInt32(Eval("UserID"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="已支付"><ItemTemplate><%# GetPay(Convert.ToInt32(Eval("UserID")), Convert.ToDouble(Eval("money")), 2) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="未支付"><ItemTemplate><%# GetPay(Convert.ToInt32(Eval("UserID")), Convert.ToDouble(Eval("money")), 3) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="已结算"><ItemTemplate><%# GetPay(Convert.ToInt32(Eval("UserID")), Convert.ToDouble(Eval("money")), 4) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="可结算"><ItemTemplate><%# GetPay(Convert.ToInt32(Eval("UserID")), Convert.ToDouble(Eval("money")), 5) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" OnClientClick="return confirm('确定结算吗？');">结算</asp:LinkButton>
                        <a href="BankInfo.aspx?id=<%# Eval("UserID") %>">银行信息</a>
                        <a href="PaymentList.aspx?uid=<%# Eval("UserID") %>">充值订单</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>共<asp:Label ID="Allnum" runat="server" />条 <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页 每页<asp:Label ID="pagess" runat="server" />条
            转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页</p>
    </form>
</body>
</html>
