/*
 * Lists payment records 10 per page, either all of them or only one GMID's records passed as the
 * uid query value, and shows their total Money. Page_Load binds again on every request, postbacks
 * included, and reads the page from the posted DropDownList1 or the CurrentPage query value. The
 * pager links and the dropdown redirect both carry uid, so the filter stays in place across pages.
 * GetGM, GetStatus and GetGame turn ids and codes into display text.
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
using EvreTix.Model;

public partial class manage_playgame_PaymentList : System.Web.UI.Page
{
    protected B_GM_Pay payll = new B_GM_Pay();
    protected B_User ull = new B_User();
    protected B_Game bg = new B_Game();
    protected B_ModelField mll = new B_ModelField();
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        B_Admin a = new B_Admin();
        a.CheckMultiLogin();

        if (!this.IsPostBack)
        {
            if (Request.QueryString["Currentpage"] != null)
            {
                string Currentpage = Request.QueryString["Currentpage"];
                // The list is still empty here; the selection is set again by index after the
                // items are added further down.
                DropDownList1.SelectedValue = Currentpage;
            }
            
        }
        // The page number comes from the posted DropDownList1, else from CurrentPage in the query,
        // matched regardless of case. A missing value gives 0, and anything at 0 or below becomes
        // 1.
        int CurrentPageNum;
        if (Request.Form["DropDownList1"] != null)
        {
            CurrentPageNum = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            CurrentPageNum = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (CurrentPageNum <= 0)
        {
            CurrentPageNum = 1;
        }

        DataTable dt;

        if (Request.QueryString["uid"] != null)
        {
            // uid goes through DataConverter.CLng before it is placed in the GMID condition.
            dt = payll.Select_Where(" GMID=" + DataConverter.CLng(Request.QueryString["uid"].ToString()), " *", "");
        }
        else
        {
            dt = payll.Select_All();
        }

        PagedDataSource pd = new PagedDataSource();
        pd.DataSource = dt.DefaultView;
        pd.AllowPaging = true;
        pd.PageSize = 10;
        // Page index is zero-based, so page 1 is index 0.
        pd.CurrentPageIndex = CurrentPageNum - 1;
        gvPaymen.DataSource = pd;
        gvPaymen.DataBind();
        Allnum.Text = dt.DefaultView.Count.ToString();
        int SumCount = pd.PageCount;
        int Pagedown = CurrentPageNum - 1;
        int Pageup = CurrentPageNum + 1;
        // Example with 25 rows: 3 pages. On page 3, Pageup is capped to 3 and Downpage is
        // disabled. On page 1, Pagedown is 0 and Nextpage is disabled.
        if (SumCount <= CurrentPageNum)
        {
            Pageup = SumCount;
            Downpage.Enabled = false;
        }
        else {
            Downpage.Enabled = true;
        }
        if (Pagedown <= 0)
        {
            Pagedown = 0;
            Nextpage.Enabled = false;
        }
        else {
            Nextpage.Enabled = true;
        }
        if (Request.QueryString["uid"] != null)
        {
            // uid is URL-encoded for the query string, then attribute-encoded because it sits
            // inside an unquoted href.
            string uidParam = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["uid"]));
            Toppage.Text = "<a href=?Currentpage=0&uid=" + uidParam + ">首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + Pagedown.ToString() + "&uid=" + uidParam + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + Pageup.ToString() + "&uid=" + uidParam + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + SumCount.ToString() + "&uid=" + uidParam + ">尾页</a>";
        }
        else
        {
            Toppage.Text = "<a href=?Currentpage=0>首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + Pagedown.ToString() + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + Pageup.ToString() + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + SumCount.ToString() + ">尾页</a>";
        }
        Nowpage.Text = CurrentPageNum.ToString();
        PageSize.Text = SumCount.ToString();
        pagess.Text = pd.PageSize.ToString();
        // Items 1 to SumCount are added only on first load.
        if (!this.Page.IsPostBack)
        {
            for (int i = 1; i <= SumCount; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
        // Selects the current page in the dropdown; page 1 maps to index 0.
        DropDownList1.SelectedIndex = (CurrentPageNum - 1);

        // Sums Money over every row of dt, not only the page shown. With no rows Compute returns
        // DBNull, which formats as an empty string, so the label shows 0. Otherwise the sum
        // appears in the current culture's currency format.
        Object sumPaymoney = dt.Compute("Sum(Money)", "");
        Label2.Text = string.IsNullOrEmpty(string.Format("{0:c}", sumPaymoney)) ? "0" : string.Format("{0:c}", sumPaymoney);
    }

    protected string GetGM(string userid)
    {
        // The id goes through DataConverter.CLng, and the found user's UserName is returned.
        M_UserInfo _M_UserInfo = ull.GetUserByUserID(DataConverter.CLng(userid));


        return _M_UserInfo.UserName;
    }

    protected string GetStatus(string status, string ishidden)
    {
        // IsHidden 1 takes priority over any status and shows the lost label in red.
        if (ishidden == "1")
        {
            return "<font color=red>丢失</font>";
        }

        // Status 1 or 5 shows as recharge success in green. Status 0, 3, 4 and every other value
        // show as failure in red.
        if (status == "1" || status == "5")
        {
            return "<font color=green>充值成功</font>";
        }
        else if (status == "0" || status == "3" || status == "4")
        {
            return "<font color=red>充值失败</font>";
        }
        else {
            return "<font color=red>充值失败</font>";
        }
    }

    protected string GetGame(string Gid,string Aid)
    {
        B_Game_Area ba=new B_Game_Area();
        // Starts from the game name for Gid. When Aid is not empty, the area name is appended
        // after " -- " with a partition suffix.
        string name = bg.getGameNameBygID(DataConverter.CLng(Gid));
        string areaname = "";
        if (!string.IsNullOrEmpty(Aid))
        {
            areaname = " -- " + ba.searchGArea(DataConverter.CLng(Aid)).AreaName + "  分区";
        }
        return name + areaname;
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Request.QueryString["uid"]!=null)
        {
            // uid is URL-encoded again so the redirect keeps the GMID filter.
            Response.Redirect("PaymentList.aspx?Currentpage=" + DropDownList1.SelectedValue + "&uid=" + HttpUtility.UrlEncode(Request.QueryString["uid"]));
        }
        else
        {
            Response.Redirect("PaymentList.aspx?Currentpage=" + DropDownList1.SelectedValue);
        }
    }
}
