/*
 * Logs admins in after refusing denied addresses, then goes on to ReturnUrl or the game guide.
 */
using System;
using EvreTix.BLL;

public partial class manage_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        B_Admin ba = new B_Admin();
        if (ba.Login(txtName.Text.Trim(), txtPassword.Text))
        {
            // The default path is relative, so from /manage/Login.aspx it resolves to
            // /manage/playgame/GameGuide.aspx.
            Response.Redirect(Request.QueryString["ReturnUrl"] ?? "playgame/GameGuide.aspx");
        }
        else
        {
            lblMessage.Text = "用户名或密码错误";
        }
    }
}
