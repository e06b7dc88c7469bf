/*
 * Fetches a user's name by UserID into an M_UserInfo; an unknown ID gives UserName "" rather than
 * a null object.
 */
using System.Data;
using EvreTix.DAL;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_User
    {
        public M_UserInfo GetUserByUserID(int userID)
        {
            DataTable dt = SqlHelper.ExecuteTable("select UserName from Users where UserID=@p0", userID);
            M_UserInfo info = new M_UserInfo();
            info.UserName = dt.Rows.Count > 0 ? dt.Rows[0]["UserName"].ToString() : "";
            return info;
        }
    }
}
