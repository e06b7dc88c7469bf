/*
 * Reads and updates top-up orders in GM_Pay through SqlHelper, either with caller-built SQL
 * fragments or newest first by PayTime.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.DAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 充值订单
    /// </summary>
    public class B_GM_Pay
    {
        public DataTable Select_Where(string where, string fields, string order)
        {
            return SqlHelper.SelectWhere("GM_Pay", where, fields, order);
        }

        public DataTable Select_All()
        {
            return SelectOrder("");
        }

        public DataTable SelectOther()
        {
            return SelectOrder("");
        }

        /// <summary>
        /// swhere为" where …"或""
        /// </summary>
        public DataTable SelectOrder(string swhere)
        {
            return SqlHelper.ExecuteTable("select * from GM_Pay" + swhere + " order by PayTime desc");
        }

        public int UpdateStatus(string payNums, string status)
        {
            // payNums becomes the in (...) list as SQL text, so each value must already be a
            // quoted literal such as 'A1','A2'; a non-numeric status becomes 0 through CLng.
            return SqlHelper.ExecuteNonQuery("update GM_Pay set Status=@p0 where paymentNum in (" + payNums + ")", DataConverter.CLng(status));
        }
    }
}
