/*
 * Reads Payment records with caller-built SQL fragments and sets Status on a list of payment
 * numbers, the same way B_GM_Pay does for GM_Pay.
 */
using System.Data;
using EvreTix.Common;
using EvreTix.DAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 支付记录
    /// </summary>
    public class B_Payment
    {
        public DataTable Select_Where(string where, string fields, string order)
        {
            return SqlHelper.SelectWhere("Payment", where, fields, order);
        }

        public int UpdateStatus(string payNums, string status)
        {
            // payNums must hold SQL literals, for example 'A1','A2'.
            return SqlHelper.ExecuteNonQuery("update Payment set Status=@p0 where PaymentNum in (" + payNums + ")", DataConverter.CLng(status));
        }
    }
}
