<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GameGuide.aspx.cs" Inherits="manage_playgame_GameGuide" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>游戏管理向导</title></head>
<body>
    <h3>游戏管理向导</h3>
    <ul>
        <li><a href="PaymentList.aspx">充值订单</a></li>
        <li><a href="Ship.aspx">佣金结算</a></li>
        <li><a href="AreaList.aspx">游戏分区</a></li>
        <li><a href="BankInfo.aspx">管理人银行信息</a></li>
        <li><a href="../../User/Payment.aspx">支付记录查询</a></li>
    </ul>
</body>
</html>
