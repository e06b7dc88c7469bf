/*
 * Shows the bank name, account holder and account number for the user whose id comes in the id
 * query value, after the access and login checks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_playgame_BankInfo : System.Web.UI.Page
{
    B_UserBank bub = new B_UserBank();
    B_Admin ba = new B_Admin();

    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        ba.CheckIsLogin();
        if (Request.QueryString["id"] != null)
        {
            // The id goes through DataConverter.CLng before it enters the condition. Only the
            // first matching row is shown; with no rows, or no id at all, the cells keep their
            // markup content.
            DataTable dt = bub.Select_Where(" UserID=" + DataConverter.CLng(Request.QueryString["id"].ToString()), " * ", "");
            if (dt.Rows.Count > 0)
            {
                this.tdBank.InnerText = dt.Rows[0]["BankName"].ToString();
                this.tdName.InnerText = dt.Rows[0]["BankUserName"].ToString();
                this.tdNumber.InnerText = dt.Rows[0]["BankNumber"].ToString();
            }

            if (dt != null)
            {
                dt.Dispose();
            }
        }

    }
}
