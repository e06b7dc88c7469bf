/*
 * Carries one GM_PayToGM row; a PT_ID of 0, the int default, makes B_GM_PayToGM.InsertUpdate
 * insert instead of update.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 管理人佣金
    /// </summary>
    public class M_GM_PayToGM
    {
        public int PT_ID { get; set; }
        public int userID { get; set; }
        public string userName { get; set; }
        public DateTime payTime { get; set; }
        public double almoney { get; set; }
        public double nonemoney { get; set; }
    }
}
