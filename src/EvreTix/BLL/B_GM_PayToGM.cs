/*
 * Reads and writes manager commission rows in GM_PayToGM, and chooses insert or update by whether
 * the model already carries a row ID.
 */
using System.Data;
using EvreTix.DAL;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 管理人佣金
    /// </summary>
    public class B_GM_PayToGM
    {
        public DataTable Select_Where(string where, string fields, string order)
        {
            return SqlHelper.SelectWhere("GM_PayToGM", where, fields, order);
        }

        /// <summary>
        /// PT_ID为0时新增，否则更新未支付金额、时间和用户名
        /// </summary>
        public int InsertUpdate(M_GM_PayToGM model)
        {
            if (model.PT_ID == 0)
            {
                return SqlHelper.ExecuteNonQuery("insert into GM_PayToGM (UserID, UserName, almoney, nonemoney, payTime) values (@p0, @p1, @p2, @p3, @p4)", model.userID, model.userName, model.almoney, model.nonemoney, model.payTime);
            }
            // The update leaves almoney and UserID as stored, and returns 0 when no row has this
            // PT_ID.
            return SqlHelper.ExecuteNonQuery("update GM_PayToGM set nonemoney=@p0, payTime=@p1, UserName=@p2 where PT_ID=@p3", model.nonemoney, model.payTime, model.userName, model.PT_ID);
        }
    }
}
