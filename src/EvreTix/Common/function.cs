/*
 * Refuses requests from addresses listed in the DeniedIP app setting, answering 403 and ending the
 * response.
 */
using System;
using System.Configuration;
using System.Web;

namespace EvreTix.Common
{
    public static class function
    {
        /// <summary>
        /// 访问规则：web.config中DeniedIP列出的地址（逗号分隔）返回403
        /// </summary>
        public static void AccessRule()
        {
            HttpContext context = HttpContext.Current;
            string denied = ConfigurationManager.AppSettings["DeniedIP"] ?? "";
            // Spaces are removed before the split, so "a, b" matches "b"; an empty setting yields
            // only "", which no address equals.
            if (Array.IndexOf(denied.Replace(" ", "").Split(','), context.Request.UserHostAddress) >= 0)
            {
                context.Response.StatusCode = 403;
                context.Response.End();
            }
        }
    }
}
