/*
 * Drives the running site over HTTP for the tests and reaches its database directly. Browser keeps
 * one cookie container, so the auth cookie and session from a login carry over to later calls, and
 * each response updates Url, Html and Status. Tests run one at a time because they share one site,
 * one database and one admin login.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvreTix.Tests
{
    /// <summary>
    /// Keeps cookies, GETs a page of the started site and posts its form back, hidden fields included.
    /// </summary>
    public class Browser
    {
        public const string Site = "http://127.0.0.1:8080";
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        /// <summary>
        /// This is the address of the last response after redirects have been followed, and it is
        /// where PostBack posts the form.
        /// </summary>
        public string Url;
        public string Html;
        public HttpStatusCode Status;

        public static Browser LoggedIn()
        {
            Browser b = new Browser();
            b.Get("/manage/Login.aspx");
            // Each login replaces the admin's stored login code, so an earlier Browser holding
            // this admin's session no longer matches it.
            b.PostBack(null, "txtName", "admin", "txtPassword", "admin888", "btnLogin", "登录");
            Assert.Contains("GameGuide.aspx", b.Url);
            return b;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Site + path).Result);
        }

        /// <summary>
        /// Posts the current page's form to its own address, with __EVENTTARGET and the given name, value pairs.
        /// </summary>
        public string PostBack(string target, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Only hidden inputs written with name, id and value in that order match; the values
            // are HTML-decoded because the page encodes them.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                if (m.Groups[1].Value != "__EVENTTARGET")
                    form.Add(new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value)));
            }
            // A null target sends an empty __EVENTTARGET, as a plain button post does.
            form.Add(new KeyValuePair<string, string>("__EVENTTARGET", target ?? ""));
            // fields must hold name, value pairs; an odd length fails on fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return Read(client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
        }

        private string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Url = response.RequestMessage.RequestUri.ToString();
            return Html = response.Content.ReadAsStringAsync().Result;
        }
    }

    public static class Db
    {
        public static object Scalar(string sql, params object[] values)
        {
            using (var conn = new NpgsqlConnection("Host=127.0.0.1;Database=evretix;Username=evretix;Password=evretix"))
            using (var cmd = new NpgsqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Empties every table but Admin.
        /// </summary>
        public static void Reset()
        {
            // restart identity resets the serial IDs, so rows inserted afterwards get IDs starting
            // from 1.
            Scalar("truncate Users, UserBank, Game, Game_Area, GM_Pay, Payment, GM_PayToGM, GM_Balance restart identity");
        }

        public static void Order(int gmid, string paymentNum, decimal money, int status, int isHidden, string payTime)
        {
            // payTime is an SQL expression pasted into the statement, such as a quoted literal or
            // localtimestamp minus an interval; a paymentNum of "P3" gives GameUser "uP3" and
            // CardNum "cardP3".
            Scalar("insert into GM_Pay (GMID, gID, AreaID, areaName, paymentNum, GameUser, CardNum, Money, Status, IsHidden, PayTime) values (@p0, 1, 1, '一区', @p1, 'u' || @p1, 'card' || @p1, @p2, @p3, @p4, " + payTime + ")", gmid, paymentNum, money, status, isHidden);
        }
    }
}
