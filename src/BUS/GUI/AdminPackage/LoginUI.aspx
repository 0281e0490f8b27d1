<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LoginUI.aspx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.LoginUI" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>BusMap - Đăng nhập</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Đăng nhập quản trị</h3>
        Tài khoản <asp:TextBox ID="txtUserName" runat="server" />
        Mật khẩu <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnLogin" runat="server" Text="Đăng nhập" OnClick="btnLogin_Click" />
        <p><asp:Label ID="lblMessage" runat="server" /></p>
        <a href="LoginUI.aspx?logout=1">Đăng xuất</a>
    </form>
</body>
</html>
