/*
 * Carries one settlement record's amount, order count, time, user and remark for
 * B_GM_Balance.GetInsert.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 结算流水
    /// </summary>
    public class M_GM_Balance
    {
        public double BalMoney { get; set; }
        public int BalCount { get; set; }
        public DateTime BalTime { get; set; }
        public int userID { get; set; }
        public string userName { get; set; }
        public string BalRemark { get; set; }
    }
}
