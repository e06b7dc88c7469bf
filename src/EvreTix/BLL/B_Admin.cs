/*
 * Allows one live session per admin name: Login stores a fresh random code in the Admin row and in
 * the session, and CheckMultiLogin redirects any session whose code no longer matches the row, as
 * happens after a newer login elsewhere.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using EvreTix.DAL;

namespace EvreTix.BLL
{
    public class B_Admin
    {
        /// <summary>
        /// 检查管理员是否已登录，未登录转到登录页
        /// </summary>
        public void CheckIsLogin()
        {
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            {
                ToLogin();
            }
        }

        /// <summary>
        /// 检查是否已登录，且此管理员没有在别处再次登录
        /// </summary>
        public void CheckMultiLogin()
        {
            // A single-argument Response.Redirect ends the response, so the query below runs only
            // for an authenticated user.
            CheckIsLogin();
            HttpContext context = HttpContext.Current;
            DataTable dt = SqlHelper.ExecuteTable("select LoginCode from Admin where AdminName=@p0", context.User.Identity.Name);
            // A missing row, a null LoginCode (DBNull prints as "") or a session without a code
            // all fail the match and redirect.
            if (dt.Rows.Count == 0 || dt.Rows[0]["LoginCode"].ToString() != context.Session["LoginCode"] as string)
            {
                ToLogin();
            }
        }

        /// <summary>
        /// 用户名和密码正确时记下这次登录的登录码并登录
        /// </summary>
        public bool Login(string adminName, string password)
        {
            string code = Guid.NewGuid().ToString("N");
            // The stored password must be the hex SHA-256 of the UTF-8 password; 0 rows updated
            // means no match, and the session and cookie are left untouched.
            if (SqlHelper.ExecuteNonQuery("update Admin set LoginCode=@p0 where AdminName=@p1 and AdminPassword=encode(sha256(convert_to(@p2,'UTF8')),'hex')", code, adminName, password) == 0)
            {
                return false;
            }
            HttpContext.Current.Session["LoginCode"] = code;
            FormsAuthentication.SetAuthCookie(adminName, false);
            return true;
        }

        private void ToLogin()
        {
            HttpContext context = HttpContext.Current;
            context.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl));
        }
    }
}
