/*
 * Inserts one settlement record from an M_GM_Balance and returns the rows affected, 1 on success;
 * the values bind to @p0…@p5 in column order.
 */
using EvreTix.DAL;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 结算流水
    /// </summary>
    public class B_GM_Balance
    {
        public int GetInsert(M_GM_Balance model)
        {
            return SqlHelper.ExecuteNonQuery("insert into GM_Balance (BalMoney, BalCount, BalTime, UserID, UserName, BalRemark) values (@p0, @p1, @p2, @p3, @p4, @p5)", model.BalMoney, model.BalCount, model.BalTime, model.userID, model.userName, model.BalRemark);
        }
    }
}
