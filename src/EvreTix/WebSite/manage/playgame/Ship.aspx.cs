/*
 * Settles commission for managers from their successful payment records. On first load Page_Load
 * collects each GMID with status 1 or 5, not hidden, paid before today. It then sums MoneyTrue per
 * UserID from B_Payment for those ids and binds that table 10 per page. GetPay and GetName fill
 * grid columns from each user's B_GM_PayToGM row. LinkButton1_Click settles one row: it adds older
 * status-1 payments to the user's unpaid total, records a balance entry when the amount is
 * positive, marks those payments status 5 in both tables and reloads the page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

/// <summary>
/// 佣金结算
/// </summary>
public partial class manage_playgame_Ship : System.Web.UI.Page
{
    B_GM_PayToGM bgptg = new B_GM_PayToGM();

    B_Payment bp = new B_Payment();
    B_User bu = new B_User();
    B_GM_Pay bgp = new B_GM_Pay();
    B_Admin ba = new B_Admin();

    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        ba.CheckIsLogin();

        if (!this.IsPostBack)
        {
            // DATEDIFF(dd, ...) counts midnight boundaries, so >0 keeps anything paid before
            // today. The condition ends with Group BY GMID, so each GMID comes back once.
            DataTable dt = bgp.Select_Where(" (Status=1 or Status=5)  and IsHidden<>1  and DATEDIFF(dd,PayTime,getdate())>0  Group BY GMID ", " GMID ", "");
            if (dt != null && dt.Rows.Count > 0)
            {
                string gmid = "";
                // Example: GMIDs 3 and 8 build "3,8,", and the trailing comma is removed to give
                // "3,8" for the IN list.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    gmid = gmid + dt.Rows[i]["GMID"].ToString() + ",";
                }
                if (gmid.EndsWith(","))
                {
                    gmid = gmid.Substring(0, gmid.Length - 1);
                }
                // One row per UserID, with its MoneyTrue total under the alias money; this is the
                // table the grid shows. When no GMID matched, Bind is never called and the grid
                // stays empty.
                DataTable cd = bp.Select_Where(" UserID in (" + gmid + ")   and DATEDIFF(dd,SuccessTime,getdate())>0   Group BY UserID ", " sum(MoneyTrue) as money,UserID", "");
                Bind(cd);
            }
            if (Request.QueryString["Currentpage"] != null)
            {
                string Currentpage = Request.QueryString["Currentpage"];
                // Set after Bind has added the page items.
                DropDownList1.SelectedValue = Currentpage;
            }


            if (dt != null)
            {
                dt.Dispose();
            }
        }
    }
    /// <summary>
    /// Same paging scheme as the other lists: the page comes from the posted DropDownList1, else
    /// the CurrentPage query value, and 0 or less becomes 1. Rows are shown 10 per page with a
    /// zero-based index.
    /// </summary>
    private void Bind(DataTable Cll)
    {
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
        PagedDataSource pd = new PagedDataSource();
        pd.DataSource = Cll.DefaultView;
        pd.AllowPaging = true;
        pd.PageSize = 10;
        pd.CurrentPageIndex = CurrentPageNum - 1;
        gvPay.DataSource = pd;
        gvPay.DataBind();
        Allnum.Text = Cll.DefaultView.Count.ToString();
        int SumCount = pd.PageCount;
        int Pagedown = CurrentPageNum - 1;
        int Pageup = CurrentPageNum + 1;
        // The last page disables Downpage (forward) and caps Pageup; page 1 disables Nextpage
        // (back).
        if (SumCount <= CurrentPageNum)
        {
            Pageup = SumCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (Pagedown <= 0)
        {
            Pagedown = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        Toppage.Text = "<a href=?Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + Pagedown.ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + Pageup.ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + SumCount.ToString() + ">尾页</a>";
        Nowpage.Text = CurrentPageNum.ToString();
        PageSize.Text = SumCount.ToString();
        pagess.Text = pd.PageSize.ToString();
        if (!this.Page.IsPostBack)
        {
            for (int i = 1; i <= SumCount; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
    }

    /// <summary>
    /// Returns one value from the user's B_GM_PayToGM row, chosen by type: 1 UserName, 2 almoney, 3
    /// nonemoney, 4 their sum, 5 money minus that sum. Amounts get two decimals. With no row, the
    /// passed money comes back unformatted for every type; with a row and any other type the result
    /// is "0". Example: money 150, almoney 40, nonemoney 60 and type 5 give 50.00.
    /// </summary>
    protected string GetPay(int uid, double money, int type)
    {
        string result = "0";

        DataTable dt = bgptg.Select_Where(" UserID=" + uid, " * ", "");

        if (dt.Rows.Count > 0)
        {
            switch (type)
            {
                case 1:
                    result = dt.Rows[0]["UserName"].ToString();
                    break;
                case 2:
                    result = !string.IsNullOrEmpty(dt.Rows[0]["almoney"].ToString().Trim()) ? (DataConverter.CDouble(dt.Rows[0]["almoney"].ToString())).ToString("f2") : "0";
                    break;
                case 3:
                    result = !string.IsNullOrEmpty(dt.Rows[0]["nonemoney"].ToString().Trim()) ? (DataConverter.CDouble(dt.Rows[0]["nonemoney"].ToString())).ToString("f2") : "0";
                    break;
                case 4:
                    result = (DataConverter.CDouble(dt.Rows[0]["almoney"].ToString().Trim()) + DataConverter.CDouble(dt.Rows[0]["nonemoney"].ToString().Trim())).ToString();
                    result = !string.IsNullOrEmpty(result) ? (DataConverter.CDouble(result)).ToString("f2") : "0";
                    break;
                case 5:
                    result = (money - (DataConverter.CDouble(dt.Rows[0]["almoney"].ToString().Trim()) + DataConverter.CDouble(dt.Rows[0]["nonemoney"].ToString().Trim()))).ToString();
                    result = !string.IsNullOrEmpty(result) ? (DataConverter.CDouble(result)).ToString("f2") : "0";
                    break;
                default:
                    break;
            }
        }
        else
        {
            result = money.ToString();
        }

        return result;
    }

    protected string GetName(int uid)
    {
        // Returns the UserName of the user found by uid.
        return bu.GetUserByUserID(uid).UserName;
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        B_GM_Balance bgb = new B_GM_Balance();//记录一个用户与管理人之间结算明细，只能报账总数，不能明细留底
        LinkButton lb = (LinkButton)sender;
        GridViewRow gvr = (GridViewRow)lb.NamingContainer;
        // The clicked button's NamingContainer is its grid row, and DataKeys at that row index
        // holds the user id being settled.
        string id = gvPay.DataKeys[gvr.RowIndex].Value.ToString();
        DataTable dt = bgptg.Select_Where(" UserID=" + id, " * ", "");

        M_GM_PayToGM _M_GM_PayToGM = new M_GM_PayToGM();
        M_GM_Balance _M_GM_Balance = new M_GM_Balance();

        _M_GM_PayToGM.payTime = DateTime.Now; _M_GM_PayToGM.userID = DataConverter.CLng(id); _M_GM_PayToGM.userName = GetName(DataConverter.CLng(id));
        // DATEDIFF >1 needs at least two midnights, so a payment from yesterday, which the list
        // already counts, waits for a later settlement. Only status 1 counts here, and 5 is the
        // status this method sets once payments are settled.
        DataTable cd = bgp.Select_Where(" Status=1 and IsHidden<>1 and DATEDIFF(dd,PayTime,getdate())>1 and GMID=" + _M_GM_PayToGM.userID, "  sum(Money) AS Money,Count(paymentNum) as PaymentNum ", "");
        if (cd.Rows.Count > 0)
        {
            // The new amount goes into nonemoney first and is also BalMoney for this settlement.
            _M_GM_PayToGM.nonemoney = DataConverter.CDouble(cd.Rows[0]["Money"].ToString());//(使用money字段变量，而非nonemoney)
            _M_GM_Balance.BalMoney = _M_GM_PayToGM.nonemoney; _M_GM_Balance.BalCount = DataConverter.CLng(cd.Rows[0]["PaymentNum"].ToString());
        }

        // With an existing row, its PT_ID is kept and the stored unpaid amount is added to the new
        // one. Without a row, PT_ID and almoney are not set.
        if (dt.Rows.Count > 0)
        {
            _M_GM_PayToGM.PT_ID = DataConverter.CLng(dt.Rows[0]["PT_ID"].ToString());
            _M_GM_PayToGM.almoney = DataConverter.CDouble(dt.Rows[0]["almoney"].ToString());
            // Example: stored nonemoney 60 plus 90 newly settled gives 150.
            _M_GM_PayToGM.nonemoney = DataConverter.CDouble(dt.Rows[0]["nonemoney"].ToString()) + _M_GM_PayToGM.nonemoney;//未支付的钱
        }
        _M_GM_Balance.BalTime = DateTime.Now;
        _M_GM_Balance.userID = _M_GM_PayToGM.userID;
        _M_GM_Balance.userName = _M_GM_PayToGM.userName;
        // The remark records this settlement's amount, the paid and unpaid totals, and their sum.
        _M_GM_Balance.BalRemark = "这次结算金额为：" + _M_GM_Balance.BalMoney + "已支付金额:" + _M_GM_PayToGM.almoney + "未支付金额:" + _M_GM_PayToGM.nonemoney + "已结算金额:" + (_M_GM_PayToGM.almoney + _M_GM_PayToGM.nonemoney);
        //更新佣金表，累加payment表中相关的钱

        bgptg.InsertUpdate(_M_GM_PayToGM);

        //生成流水明细
        if (_M_GM_Balance.BalMoney > 0)
        {
            // A balance entry is written only when this settlement found a positive amount.
            bgb.GetInsert(_M_GM_Balance);
        }




        // Same condition as the sum above, so the payments just counted are the ones whose numbers
        // are collected.
        DataTable dt_pay = bgp.Select_Where(" Status=1 and IsHidden<>1 and DATEDIFF(dd,PayTime,getdate())>1 and GMID=" + _M_GM_PayToGM.userID, " * ", "");
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < dt_pay.Rows.Count; i++)
        {
            // Each payment number is wrapped in quotes: A1 and B2 give 'A1','B2' once the trailing
            // comma is cut.
            sb.Append("'" + dt_pay.Rows[i]["paymentNum"].ToString() + "',");
        }
        string payNums = sb.ToString();//支付列表
        if (payNums.EndsWith(","))
        {
            payNums = payNums.Substring(0, payNums.Length - 1);
        }
        if (!string.IsNullOrEmpty(payNums))
        {
            // Both B_Payment and B_GM_Pay get status 5 for these numbers; with no payments nothing
            // is updated.
            bp.UpdateStatus(payNums, "5");
            bgp.UpdateStatus(payNums, "5");
        }

        // The redirect reloads the list without a postback, so the sums are read again.
        Response.Redirect("Ship.aspx");
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the page is a redirect with the page number in the query string.
        Response.Redirect("Ship.aspx?Currentpage=" + DropDownList1.SelectedValue);
    }
}
