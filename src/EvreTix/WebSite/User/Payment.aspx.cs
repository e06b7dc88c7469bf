/*
 * Shows payment records in a grid, 20 rows per page, with a search form that narrows them. On
 * first load Page_Load binds the table from SelectOther. search_Click builds a SQL WHERE clause
 * from the filter boxes, fetches rows through SelectOrder and passes them to the same Bind. Bind
 * takes the page number from the posted DropDownList1 or the CurrentPage query value, fills the
 * grid and the first/previous/next/last links, and adds page items to the dropdown only on first
 * load. Choosing a page redirects with that page in the query string, so the next load binds the
 * SelectOther table again; GetResult and GetCardNum turn codes and card numbers into display text.
 */
using System;
using System.Data;
using System.Security;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.WebSite.User
{
    /// <summary>
    /// 管理人申请支付记录
    /// </summary>
    public partial class Payment : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by Page_Load and search_Click for both queries.
        /// </summary>
        B_GM_Pay bll = new B_GM_Pay();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The access rule and login check run before any data is read, on every request
            // including postbacks.
            EvreTix.Common.function.AccessRule();
            B_Admin ba = new B_Admin();
            ba.CheckIsLogin();

            if (!this.IsPostBack)
            {
                // SelectOther is called once to test for rows and again to bind. With no rows Bind
                // is skipped, so the grid, the labels and the page dropdown stay empty.
                if (bll.SelectOther().Rows.Count > 0)
                {
                    Bind(bll.SelectOther());
                }
                if (Request.QueryString["Currentpage"] != null)
                {
                    string Currentpage = Request.QueryString["Currentpage"];
                    // Bind has already added the page items by this point, so the query value can
                    // select one of them.
                    DropDownList1.SelectedValue = Currentpage;
                }

            }
        }

        protected void search_Click(object sender, EventArgs e)
        {
            // Each filter adds one condition, prefixed with " and " when swhere already holds
            // text. Single quotes in typed text are doubled before the text goes inside quotes.
            string swhere = "";
            if (paymentNum.Text.Trim() != "")
            {
                swhere += "paymentNum='" + paymentNum.Text.Trim().Replace("'", "''") + "'";
            }
            if (payArea.Text.Trim() != "")
            {
                if (swhere.Trim() != "")
                {
                    swhere += " and areaName='" + payArea.Text.Trim().Replace("'", "''") + "'";
                }
                else
                {
                    swhere += " areaName='" + payArea.Text.Trim().Replace("'", "''") + "'";
                }
            }
            if (GameNum.Text.Trim() != "")
            {
                if (swhere.Trim() != "")
                {
                    swhere += " and GameUser='" + GameNum.Text.Trim().Replace("'", "''") + "'";
                }
                else
                {
                    swhere += " GameUser='" + GameNum.Text.Trim().Replace("'", "''") + "'";
                }
            }
            if (cardNum.Text.Trim() != "")
            {
                if (swhere.Trim() != "")
                {
                    // Card numbers match as a substring: typing 77 gives CardNum LIKE '%77%'.
                    swhere += " and CardNum LIKE '%" + cardNum.Text.Trim().Replace("'", "''") + "%'";
                }
                else
                {
                    swhere += " CardNum LIKE '%" + cardNum.Text.Trim().Replace("'", "''") + "%'";
                }
            }
            // Dates are parsed with Convert.ToDateTime in the current culture, and text that does
            // not parse throws FormatException. When both dates are given, both bounds are
            // inclusive.
            if (startDate.Text.Trim() != "" && endDate.Text.Trim() != "")
            {
                if (Convert.ToDateTime(startDate.Text) <= Convert.ToDateTime(endDate.Text))
                {
                    if (swhere.Trim() != "")
                    {
                        // Concatenation turns the parsed DateTime back into text in the current
                        // culture's format, inside the quoted literal.
                        swhere += " and PayTime >='" + Convert.ToDateTime(startDate.Text) + "' and PayTime<='" + Convert.ToDateTime(endDate.Text) + "'";
                    }
                    else
                    {
                        swhere += " PayTime >='" + Convert.ToDateTime(startDate.Text) + "' and PayTime<='" + Convert.ToDateTime(endDate.Text) + "'";
                    }
                }
                else
                {
                    // A start date later than the end date shows an alert and returns before any
                    // query, so the grid keeps its earlier rows.
                    Response.Write("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>");
                    return;
                }
            }
            else if (startDate.Text.Trim() != "" && endDate.Text.Trim() == "")
            {
                // Only a start date: open range from that time onward.
                if (swhere.Trim() != "")
                {
                    swhere += " and PayTime >='" + Convert.ToDateTime(startDate.Text) + "'";
                }
                else
                {
                    swhere += " PayTime >='" + Convert.ToDateTime(startDate.Text) + "'";
                }
            }
            else if (startDate.Text.Trim() == "" && endDate.Text.Trim() != "")
            {
                // Only an end date: every row up to that time.
                if (swhere.Trim() != "")
                {
                    swhere += " and PayTime<='" + Convert.ToDateTime(endDate.Text) + "'";
                }
                else
                {
                    swhere += " PayTime<='" + Convert.ToDateTime(endDate.Text) + "'";
                }
            }
            // Example: payment number A1 and card 77 give " where paymentNum='A1' and CardNum LIKE
            // '%77%'". With no filters swhere stays empty and SelectOrder receives an empty
            // string.
            if (swhere.Trim() != "")
            {
                swhere = " where " + swhere;
            }
            // Writes the HTML-encoded clause straight into the response output.
            Response.Write(HttpUtility.HtmlEncode(swhere));

            // This handler runs on a postback, so Bind takes the page number from the posted
            // DropDownList1 and adds no dropdown items. The dropdown keeps the page count from the
            // first load.
            DataTable dt = bll.SelectOrder(swhere);
            if (dt != null)
            {
                Bind(dt);
            }

            // Disposal comes after Bind, so the grid is bound before the table is released.
            if (dt != null)
            {
                dt.Dispose();
            }
        }

        /// <summary>
        /// Binds one page of dd to gvCard and sets the pager controls. The page number is the
        /// posted DropDownList1 value, else the CurrentPage query value; query keys match
        /// regardless of case, so the Currentpage links work. A missing value converts to 0, any
        /// value of 0 or below becomes page 1, and non-numeric text throws FormatException.
        /// </summary>
        private void Bind(DataTable dd)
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
            pd.DataSource = dd.DefaultView;
            pd.AllowPaging = true;
            pd.PageSize = 20;
            // PagedDataSource counts pages from zero, so page 1 is index 0.
            pd.CurrentPageIndex = CurrentPageNum - 1;
            gvCard.DataSource = pd;
            gvCard.DataBind();
            Allnum.Text = dd.DefaultView.Count.ToString();
            // Example with 45 rows: PageCount is 3. On page 3, Pageup would be 4 but is capped to
            // 3 and Downpage is disabled. On page 1, Pagedown is 0 and Nextpage is disabled.
            int SumCount = pd.PageCount;
            int Pagedown = CurrentPageNum - 1;
            int Pageup = CurrentPageNum + 1;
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
            // Nextpage holds the link one page back (Pagedown) and Downpage the link one page
            // forward (Pageup). The first-page link passes 0, which the clamp above turns into
            // page 1.
            Toppage.Text = "<a href=?Currentpage=0>首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + Pagedown.ToString() + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + Pageup.ToString() + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + SumCount.ToString() + ">尾页</a>";
            Nowpage.Text = CurrentPageNum.ToString();
            // PageSize shows the number of pages, while pagess shows the rows per page.
            PageSize.Text = SumCount.ToString();
            pagess.Text = pd.PageSize.ToString();
            // Items 1 to SumCount are added only on first load; postbacks leave the list as it is.
            if (!this.Page.IsPostBack)
            {
                for (int i = 1; i <= SumCount; i++)
                {
                    DropDownList1.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// 返回实际返回结果
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="IsSend"></param>
        /// <param name="IsChange"></param>
        /// <returns></returns>
        public string GetResult(string Status, string IsSend, string IsChange)
        {
            // Builds a "status|send|change" label from three code strings. Status 0 is failure and
            // 1 is success. IsSend 0, 1 and 2 mean not sent, sent and send failed; IsChange 0, 1
            // and 2 mean not changed, changed and change failed. Example: ("1", "2", "1") gives
            // 成功|发送失败|已改库.
            string SType = "";
            if (Status == "0")
            {
                // When IsSend is 0, only IsChange 0 has a label. Any other combination, or any
                // code outside these values, leaves SType empty and returns an empty string.
                if (IsSend == "0")
                {
                    if (IsChange == "0")
                    {
                        SType = "失败|未发送|未改库";
                    }
                }
                else if (IsSend == "1")
                {
                    if (IsChange == "0")
                    {
                        SType = "失败|已发送|未改库";
                    }
                    else if (IsChange == "1")
                    {
                        SType = "失败|已发送|已改库";
                    }
                    else if (IsChange == "2")
                    {
                        SType = "失败|已发送|改库失败";
                    }
                }
                else if (IsSend == "2")
                {
                    if (IsChange == "0")
                    {
                        SType = "失败|发送失败|未改库";
                    }
                    else if (IsChange == "1")
                    {
                        SType = "失败|发送失败|已改库";
                    }
                    else if (IsChange == "2")
                    {
                        SType = "失败|发送失败|改库失败";
                    }
                }
            }
            else if (Status == "1")
            {
                if (IsSend == "0")
                {
                    if (IsChange == "0")
                    {
                        SType = "成功|未发送|未改库";
                    }
                }
                else if (IsSend == "1")
                {
                    if (IsChange == "0")
                    {
                        SType = "成功|已发送|未改库";
                    }
                    else if (IsChange == "1")
                    {
                        SType = "成功|已发送|已改库";
                    }
                    else if (IsChange == "2")
                    {
                        SType = "成功|已发送|改库失败";
                    }
                }
                else if (IsSend == "2")
                {
                    if (IsChange == "0")
                    {
                        SType = "成功|发送失败|未改库";
                    }
                    else if (IsChange == "1")
                    {
                        SType = "成功|发送失败|已改库";
                    }
                    else if (IsChange == "2")
                    {
                        SType = "成功|发送失败|改库失败";
                    }
                }
            }
            return SType;
        }

        /// <summary>
        /// A card number of exactly one space shows as the online-banking label, and an empty
        /// string does not match, so it comes back empty. Otherwise every comma becomes a
        /// line-break tag, so each number shows on its own line.
        /// </summary>
        public string GetCardNum(string cardNum)
        {
            string ss="";
            if (cardNum == " ")
            {
                ss = "网银支付";
            }
            else
            {
                ss = cardNum.Replace(",", "</br>");
            }
            return ss;
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redirects instead of rebinding, so the page number travels in the query string and
            // the next load binds SelectOther again. Search filters are not carried over.
            Response.Redirect("Payment.aspx?Currentpage=" + DropDownList1.SelectedValue);
        }
    }
}
