/*
 * End-to-end tests that drive the running site through Browser and check its pages against rows
 * seeded by Db. Most tests start with Db.Reset, seed rows, log in and compare the rendered HTML or
 * row counts. Rows counts table rows whose first cell is a td, so header rows made of th cells are
 * left out.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace EvreTix.Tests
{
    public class SiteTests
    {
        private static int Rows(string html)
        {
            return Regex.Matches(html, @"<tr>\s*<td>").Count;
        }

        [Fact]
        public void LoginIsAskedForAndGoesOnToGameGuide()
        {
            var b = new Browser();
            // Without a login the guide page redirects to the login page with a ReturnUrl, which
            // the correct login later follows.
            b.Get("/manage/playgame/GameGuide.aspx");
            Assert.Contains("/manage/Login.aspx?ReturnUrl=", b.Url);
            b.PostBack(null, "txtName", "admin", "txtPassword", "wrong", "btnLogin", "登录");
            Assert.Contains("用户名或密码错误", b.Html);
            b.PostBack(null, "txtName", "admin", "txtPassword", "admin888", "btnLogin", "登录");
            Assert.EndsWith("/manage/playgame/GameGuide.aspx", b.Url);
            foreach (string link in new[] { "PaymentList.aspx", "Ship.aspx", "AreaList.aspx", "BankInfo.aspx", "../../User/Payment.aspx" })
                Assert.Contains("href=\"" + link + "\"", b.Html);
        }

        [Fact]
        public void AccessRuleRefusesListedAddress()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/EvreTix/WebSite/web.config");
            string config = File.ReadAllText(path);
            var b = new Browser();
            try
            {
                File.WriteAllText(path, config.Replace("key=\"DeniedIP\" value=\"\"", "key=\"DeniedIP\" value=\"127.0.0.1\""));
                // Changing web.config restarts the site, so the test polls up to 30 times, half a
                // second apart, until the 403 appears.
                for (int i = 0; i < 30 && b.Status != HttpStatusCode.Forbidden; i++, Thread.Sleep(500))
                    b.Get("/manage/Login.aspx");
                Assert.Equal(HttpStatusCode.Forbidden, b.Status);
            }
            finally
            {
                File.WriteAllText(path, config);
                // The original config is restored and the site is polled until it answers 200
                // again, so later tests are not refused.
                for (int i = 0; i < 30 && b.Status != HttpStatusCode.OK; i++, Thread.Sleep(500))
                    b.Get("/manage/Login.aspx");
            }
        }

        [Fact]
        public void BankInfoShowsManagersBank()
        {
            Db.Reset();
            Db.Scalar("insert into UserBank values (7, '工商银行', '张三', '6222000011112222')");
            var b = Browser.LoggedIn();
            b.Get("/manage/playgame/BankInfo.aspx?id=7");
            Assert.Contains("<td id=\"tdBank\">工商银行</td>", b.Html);
            Assert.Contains("<td id=\"tdName\">张三</td>", b.Html);
            Assert.Contains("<td id=\"tdNumber\">6222000011112222</td>", b.Html);
            // An ID with no row renders empty cells rather than an error.
            b.Get("/manage/playgame/BankInfo.aspx?id=8");
            Assert.Contains("<td id=\"tdBank\"></td>", b.Html);
            Db.Scalar("insert into UserBank values (9, '<b>工商银行</b>', '张三', '6222')");
            b.Get("/manage/playgame/BankInfo.aspx?id=9");
            // Markup stored in the data is HTML-encoded on output.
            Assert.Contains("<td id=\"tdBank\">&lt;b&gt;工商银行&lt;/b&gt;</td>", b.Html);
        }

        [Fact]
        public void PaymentListPagesFiltersAndShowsStatus()
        {
            Db.Reset();
            Db.Scalar("insert into Users (UserID, UserName) values (1, '张三'), (2, '李四')");
            Db.Scalar("insert into Game (gID, GameName) values (1, '传奇')");
            Db.Scalar("insert into Game_Area (ID, gID, AreaName) values (1, 1, '一区')");
            for (int i = 1; i <= 11; i++)
                Db.Order(i <= 6 ? 1 : 2, "P" + i, 10 * i, i == 2 ? 0 : 1, i == 1 ? 1 : 0, "localtimestamp - interval '" + i + " minute'");
            var b = Browser.LoggedIn();
            b.Get("/manage/playgame/PaymentList.aspx");
            // Ten rows fit on the first page of eleven orders.
            Assert.Equal(10, Rows(b.Html));
            Assert.Contains("<span id=\"Allnum\">11</span>", b.Html);
            // 660.00 is the sum of all amounts, 10 × (1 + … + 11) = 10 × 66.
            Assert.Contains("660.00", b.Html);
            // The hidden order P1 shows 丢失 and the status-0 order P2 shows 充值失败.
            Assert.Matches("uP1</td>[^\n]*丢失", b.Html);
            Assert.Matches("uP2</td>[^\n]*充值失败", b.Html);
            Assert.Matches("<td>张三</td><td>传奇 -- 一区  分区</td><td>uP3</td>[^\n]*充值成功", b.Html);
            string first = b.Html;
            // The second page holds only the oldest order, P11.
            b.Get("/manage/playgame/PaymentList.aspx?Currentpage=2");
            Assert.Equal(1, Rows(b.Html));
            Assert.Contains("uP11<", b.Html);
            b.Get("/manage/playgame/PaymentList.aspx?uid=2");
            // User 2 owns orders 7 to 11, which gives five rows.
            Assert.Equal(5, Rows(b.Html));
            Assert.DoesNotContain("张三", b.Html);
            b.Get("/manage/playgame/PaymentList.aspx");
            // Choosing page 2 in the pager drop-down posts back and redirects to the Currentpage=2
            // address.
            b.PostBack("DropDownList1", "DropDownList1", "2");
            Assert.EndsWith("/manage/playgame/PaymentList.aspx?Currentpage=2", b.Url);
            Assert.Contains("uP11<", b.Html);
        }

        [Fact]
        public void PaymentListRefusesBrowserWhoseAdminLoggedInElsewhere()
        {
            var first = Browser.LoggedIn();
            first.Get("/manage/playgame/PaymentList.aspx");
            Assert.EndsWith("/manage/playgame/PaymentList.aspx", first.Url);
            // A second login for the same admin replaces the stored login code, so the first
            // browser's next request goes to the login page.
            Browser.LoggedIn();
            first.Get("/manage/playgame/PaymentList.aspx");
            Assert.Contains("/manage/Login.aspx", first.Url);
        }

        [Fact]
        public void ShipListsSettleableManagersAndSettlesOnce()
        {
            Db.Reset();
            Db.Scalar("insert into Users (UserID, UserName) values (1, '张三'), (2, '李四')");
            // User 1 has two orders two days old totalling 50; user 2's only order is from now and
            // must not be listed.
            Db.Order(1, "A1", 30, 1, 0, "localtimestamp - interval '2 day'");
            Db.Order(1, "A2", 20, 1, 0, "localtimestamp - interval '2 day'");
            Db.Order(2, "B1", 99, 1, 0, "localtimestamp");
            // Each order gets a matching Payment row with the same number, amount and time, and
            // with status 1.
            Db.Scalar("insert into Payment (UserID, PaymentNum, MoneyTrue, Status, SuccessTime) select GMID, paymentNum, Money, 1, PayTime from GM_Pay");
            var b = Browser.LoggedIn();
            b.Get("/manage/playgame/Ship.aspx");
            Assert.Contains("<td>张三</td><td>50</td><td>50</td><td>50</td><td>50</td>", b.Html);
            Assert.DoesNotContain("李四", b.Html);
            // The LinkButton's postback target is read from its __doPostBack call, where &#39; is
            // the encoded quote.
            string target = Regex.Match(b.Html, @"__doPostBack\(&#39;(gvPay\$ctl\d+\$LinkButton1)").Groups[1].Value;
            // Settling records 50 as unpaid commission, writes one balance record for the two
            // orders, and sets status 5 on both orders in both GM_Pay and Payment.
            b.PostBack(target);
            Assert.EndsWith("/manage/playgame/Ship.aspx", b.Url);
            Assert.Equal(50m, Db.Scalar("select nonemoney from GM_PayToGM where UserID=1"));
            Assert.Equal(1L, Db.Scalar("select count(*) from GM_Balance where UserID=1 and BalMoney=50 and BalCount=2"));
            Assert.Equal(2L, Db.Scalar("select count(*) from GM_Pay g join Payment p on p.PaymentNum=g.paymentNum where g.Status=5 and p.Status=5"));
            Assert.Contains("<td>张三</td><td>0.00</td><td>50.00</td><td>50.00</td><td>0.00</td>", b.Html);
            // Posting the same button again adds no balance record.
            b.PostBack(target);
            Assert.Equal(1L, Db.Scalar("select count(*) from GM_Balance"));
            // After almoney is set to 50 and nonemoney to 0, a new order of 20 is settled and its
            // remark reads paid 50, unpaid 20.
            Db.Scalar("update GM_PayToGM set almoney=50, nonemoney=0");
            Db.Order(1, "A3", 20, 1, 0, "localtimestamp - interval '2 day'");
            b.PostBack(target);
            Assert.Contains("已支付金额:50未支付金额:20", (string)Db.Scalar("select BalRemark from GM_Balance where BalMoney=20"));
        }

        [Fact]
        public void AreaListPagesShowsRulesAndDeletes()
        {
            Db.Reset();
            Db.Scalar("insert into Game (gID, GameName) values (3, '传奇')");
            // There are twenty-one areas: area 1's rules say open, area 2's say close, and the
            // rest are empty.
            Db.Scalar("insert into Game_Area (gID, AreaName, Rules) select 3, 'Area' || i, case i when 1 then '<GameConfig><isopen>open</isopen></GameConfig>' when 2 then '<GameConfig><isopen>close</isopen></GameConfig>' else '' end from generate_series(1, 21) i");
            var b = Browser.LoggedIn();
            b.Get("/manage/playgame/AreaList.aspx?gID=3");
            Assert.Contains("传奇 分区列表", b.Html);
            Assert.Equal(20, Rows(b.Html));
            // Open rules and empty rules both show green; close shows red.
            Assert.Contains("Area1</td><td><font color=green>此区掉单规则", b.Html);
            Assert.Contains("Area2</td><td><font color=red>此区掉单规则", b.Html);
            Assert.Contains("Area3</td><td><font color=green>此区掉单规则", b.Html);
            b.Get("/manage/playgame/AreaList.aspx?Currentpage=2&gID=3");
            Assert.Equal(1, Rows(b.Html));
            Assert.Contains("Area21<", b.Html);
            // Reset restarted the IDs, so delete=1 removes Area1 and leaves 20 rows.
            b.Get("/manage/playgame/AreaList.aspx?delete=1&gID=3");
            Assert.DoesNotContain("Area1<", b.Html);
            Assert.Equal(20L, Db.Scalar("select count(*) from Game_Area"));
            // Without a gID the list shows no rows.
            b.Get("/manage/playgame/AreaList.aspx");
            Assert.Equal(0, Rows(b.Html));
        }

        [Fact]
        public void PaymentSearchesByFieldsAndDates()
        {
            Db.Reset();
            // Three orders fall in three different months. N1 gets a blank card number, and N3
            // gets two comma-separated numbers with its send and change flags set.
            Db.Order(1, "N1", 10, 1, 0, "'2026-01-05'");
            Db.Order(1, "N2", 20, 0, 0, "'2026-02-05'");
            Db.Order(1, "N3", 30, 1, 0, "'2026-03-05'");
            Db.Scalar("update GM_Pay set CardNum=' ' where paymentNum='N1'");
            Db.Scalar("update GM_Pay set CardNum='a11,b22', IsSend=1, IsChange=1 where paymentNum='N3'");
            var b = Browser.LoggedIn();
            string page = b.Get("/User/Payment.aspx");
            Assert.Equal(3, Rows(page));
            // A blank card number shows as 网银支付, and comma-separated numbers are split onto
            // separate lines.
            Assert.Contains("<td>网银支付</td>", page);
            Assert.Contains("<td>a11</br>b22</td>", page);
            Assert.Contains("成功|已发送|已改库", page);
            // Searching by number matches N2 exactly; an unknown number gives no rows.
            b.PostBack(null, "paymentNum", "N2", "search", "搜索");
            Assert.Equal(1, Rows(b.Html));
            Assert.Contains("<td>N2</td>", b.Html);
            b.PostBack(null, "paymentNum", "N9", "search", "搜索");
            Assert.Equal(0, Rows(b.Html));
            // Html is set back to the first page so that the next post carries its unfiltered
            // hidden state rather than the previous search's.
            b.Html = page;
            // Part of a card number is enough to match N3.
            b.PostBack(null, "cardNum", "b2", "search", "搜索");
            Assert.Equal(1, Rows(b.Html));
            Assert.Contains("<td>N3</td>", b.Html);
            b.Html = page;
            // The date range keeps only the orders inside it, here N2.
            b.PostBack(null, "startDate", "2026-02-01", "endDate", "2026-02-28", "search", "搜索");
            Assert.Equal(1, Rows(b.Html));
            Assert.Contains("<td>N2</td>", b.Html);
            b.Html = page;
            // A start date after the end date gives an alert and leaves all three rows, with the
            // number filter not applied.
            b.PostBack(null, "startDate", "2026-03-01", "endDate", "2026-02-01", "paymentNum", "N1", "search", "搜索");
            Assert.Contains("alert('开始时间大于结束时间", b.Html);
            Assert.Equal(3, Rows(b.Html));
        }
    }
}
