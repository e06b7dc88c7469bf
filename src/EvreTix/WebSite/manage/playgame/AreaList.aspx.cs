/*
 * Lists one game's areas in pages of 20 and lets an admin delete an area or change pages. Each
 * request first checks access and login, then reads the game ID from the query string. On a first
 * load it applies any pending delete, loads and binds the area table, and selects the requested
 * page in the page drop-down. Returnrule colours an area's rule label green or red from an
 * "isopen" node read either from the area's own rule XML or from the site's GameConfig.config.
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

public partial class manage_playgame_AreaList : System.Web.UI.Page
{
    EvreTix.BLL.B_Game_Area b_Game_Area = new EvreTix.BLL.B_Game_Area();
    EvreTix.BLL.B_Game b_Game = new EvreTix.BLL.B_Game();
    public string gameName = "";
    private int gID;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both checks run on every request, postbacks included, before any query string value is
        // used.
        function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
        badmin.CheckIsLogin();//检查是否已登录
        // A missing gID converts to 0 rather than throwing, while a non-numeric value throws.
        gID = Convert.ToInt32(Request.QueryString["gID"]);
        if (!IsPostBack)
        {
            // The delete runs before the search so the table bound below no longer contains the
            // removed area.
            if (Request.QueryString["delete"] != null)
                delGame_Area(Convert.ToInt32(Request.QueryString["delete"]));
            DataTable tb = b_Game_Area.searchAreaBygID(gID);
            // With no rows Bind is skipped, so the pager labels and the page drop-down stay
            // unfilled.
            if (tb.Rows.Count > 0)
                Bind(tb);
            gameName = b_Game.getGameNameBygID(gID);

            // This has to follow Bind, which is what adds the drop-down's page numbers, and a page
            // number not in the list leaves the selection unchanged.
            if (Request.QueryString["Currentpage"] != null)
            {
                string p = Request.QueryString["Currentpage"];
                if (DropDownList1.Items.FindByValue(p) != null)
                    DropDownList1.SelectedValue = p;
            }
            if (tb != null)
            {
                tb.Dispose();
            }
        }
    }

    /// <summary>
    /// 返回此区和GameConfig.config哪个规则为启用
    /// </summary>
    /// <param name="ruleid"></param>
    /// <returns></returns>
    public string Returnrule(string ruleid)
    {
        // The area's Rules text is its own rule XML, and an empty string means it falls back to
        // the site-wide rule in GameConfig.config.
        string g = b_Game_Area.searchGArea(DataConverter.CLng(ruleid)).Rules;
        if (g != "")//如果此区设置了掉单规则
        {
            string rule = GetSingleNodefordb(g, "isopen");
            // Anything other than "open", including the empty string returned when parsing fails
            // or the node is missing, is shown in red.
            if (rule == "open")
            {
                return "<font color=green>此区掉单规则</font>";
            }
            else
            {
                return "<font color=red>此区掉单规则</font>";
            }
        }
        else//否则返回系统规则
        {
            string rule = GetSingleNode("isopen");
            if (rule == "open")
            {
                return "<font color=green>此区掉单规则</font>";
            }
            else
            {
                return "<font color=red>此区掉单规则</font>";
            }
        }
    }

    /// <summary>
    /// 获取GameConfig.config某个节点的值
    /// </summary>
    /// <param name="Nodetree"></param>
    private string GetSingleNode(string Nodetree)
    {
        string value;
        try
        {
            string XmlPath = Server.MapPath("../../config/GameConfig.config");
            string XmlContent = EvreTix.Common.FileSystemObject.ReadFile(XmlPath);
            if (XmlContent != "")
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(XmlContent);
                System.Xml.XmlNode root = xmldoc.SelectSingleNode("GameConfig");
                // A missing GameConfig root or node throws a null reference here, which the catch
                // turns into an empty string.
                value = root.SelectSingleNode(Nodetree).InnerText;
            }
            else
                value = "";
        }
        catch (Exception)
        {
            value = "";
        }
        return value;
    }

    /// <summary>
    /// 获取规则XML内容中某个节点的值
    /// </summary>
    /// <param name="XmlContent"></param>
    /// <param name="Nodetree"></param>
    private string GetSingleNodefordb(string XmlContent, string Nodetree)
    {
        string value;
        try
        {
            string xmlcontent = XmlContent;
            if (xmlcontent != "")
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                // Same parsing as GetSingleNode, but on XML text passed in instead of the config
                // file.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(xmlcontent);
                System.Xml.XmlNode root = xmldoc.SelectSingleNode("GameConfig");
                value = root.SelectSingleNode(Nodetree).InnerText;
            }
            else
                value = "";
        }
        catch (Exception)
        {
            value = "";
        }
        return value;
    }
    #region 分页绑定
    void Bind(DataTable dd)
    {
        int CurrentPageNum;//如果传值则为传值的当前页，否则为第一页
        // A posted drop-down value takes priority, and on a plain GET, such as after the redirect
        // below, the query string page is used.
        if (Request.Form["DropDownList1"] != null)
        {
            CurrentPageNum = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            CurrentPageNum = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        // Missing or zero page numbers become page 1, so the first-page link's Currentpage=0 also
        // lands on page 1.
        if (CurrentPageNum <= 0)
        {
            CurrentPageNum = 1;
        }
        PagedDataSource pdsCards = new PagedDataSource();
        pdsCards.DataSource = dd.DefaultView;
        pdsCards.AllowPaging = true;
        pdsCards.PageSize = 20;
        pdsCards.CurrentPageIndex = CurrentPageNum - 1;//设置当前页
        gvCard.DataSource = pdsCards;
        gvCard.DataBind();
        Allnum.Text = dd.DefaultView.Count.ToString();
        int Maxpage;//最大页
        int Per;//上一页
        int Next;//下一页
        int Last;//尾页
        // For example, 45 rows give 3 pages, and on page 3 Next stays 3 and Downpage is disabled,
        // while on page 1 Per becomes 0 and Nextpage is disabled.
        Maxpage = pdsCards.PageCount;
        Per = CurrentPageNum - 1;//上一页
        Next = CurrentPageNum + 1;//下一页
        Last = Maxpage;//最后一页
        if (Maxpage <= CurrentPageNum)//已经到当前的最后一页则下一页等于最后一页
        {
            Next = Maxpage;
            Downpage.Enabled = false;
        }
        else
            Downpage.Enabled = true;
        if (Per <= 0)//上一页小于0，则为第一页
        {
            Per = 0;
            Nextpage.Enabled = false;
        }
        else
            Nextpage.Enabled = true;

        Toppage.Text = "<a href=?Currentpage=0&gID=" + gID + ">首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + Per.ToString() + "&gID=" + gID + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + Next.ToString() + "&gID=" + gID + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + Last.ToString() + "&gID=" + gID + ">尾页</a>";
        Nowpage.Text = CurrentPageNum.ToString();
        PageSize.Text = Maxpage.ToString();
        pagess.Text = pdsCards.PageSize.ToString();
        // Items are only added on a first load so postbacks do not add the page numbers a second
        // time.
        if (!this.IsPostBack)
        {
            for (int i = 1; i <= Maxpage; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
    }
    #endregion
    /// <summary>
    /// 删除区服
    /// </summary>
    /// <param name="ID"></param>
    private void delGame_Area(int ID)
    {
        b_Game_Area.delGArea(ID);
    }

    /// <summary>
    /// 绑定下拉框选择页码
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Redirecting turns the page change into a fresh GET, because Page_Load only binds when
        // the request is not a postback.
        Response.Redirect("AreaList.aspx?Currentpage=" + DropDownList1.SelectedValue + "&gID=" + gID);
    }
}
