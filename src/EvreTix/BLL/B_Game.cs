/*
 * Looks up a game's name by gID, and returns an empty string when no row matches.
 */
using System.Data;
using EvreTix.DAL;

namespace EvreTix.BLL
{
    public class B_Game
    {
        public string getGameNameBygID(int gID)
        {
            DataTable dt = SqlHelper.ExecuteTable("select GameName from Game where gID=@p0", gID);
            return dt.Rows.Count > 0 ? dt.Rows[0]["GameName"].ToString() : "";
        }
    }
}
