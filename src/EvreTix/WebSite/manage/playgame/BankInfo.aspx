<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BankInfo.aspx.cs" Inherits="manage_playgame_BankInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>管理人银行信息</title></head>
<body>
    <table border="1">
        <tr><td>开户银行</td><td id="tdBank" runat="server"></td></tr>
        <tr><td>开户名</td><td id="tdName" runat="server"></td></tr>
        <tr><td>银行账号</td><td id="tdNumber" runat="server"></td></tr>
    </table>
</body>
</html>
