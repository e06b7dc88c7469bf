/*
 * Runs the access rule and the B_Admin login check on every load; nothing is bound here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;

public partial class manage_playgame_GameGuide : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        EvreTix.BLL.B_Admin ba = new EvreTix.BLL.B_Admin();
        ba.CheckIsLogin();
    }
}
