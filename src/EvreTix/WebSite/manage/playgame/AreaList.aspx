<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AreaList.aspx.cs" Inherits="manage_playgame_AreaList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>游戏分区</title></head>
<body>
    <form id="form1" runat="server">
        <h3><%= gameName %> 分区列表</h3>
        <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="AreaName" HeaderText="分区名称" />
                <asp:TemplateField HeaderText="掉单规则"><ItemTemplate><%# Returnrule(Eval("ID").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><a href="AreaList.aspx?delete=<%# Eval("ID") %>&gID=<%# Eval("gID") %>" onclick="return confirm('确定删除吗？');">删除</a></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>共<asp:Label ID="Allnum" runat="server" />条 <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页 每页<asp:Label ID="pagess" runat="server" />条
            转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页</p>
    </form>
</body>
</html>
