/*
 * Lists, reads and deletes game areas in Game_Area; missing rows give empty results rather than
 * null.
 */
using System.Data;
using EvreTix.DAL;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_Game_Area
    {
        public DataTable searchAreaBygID(int gID)
        {
            // Ordering by ID gives the same row order on every call.
            return SqlHelper.ExecuteTable("select * from Game_Area where gID=@p0 order by ID", gID);
        }

        public M_Game_Area searchGArea(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("select AreaName, Rules from Game_Area where ID=@p0", id);
            M_Game_Area area = new M_Game_Area();
            // A missing ID yields an object with both fields set to "", never null; a null Rules
            // column also reads as "" through DBNull's ToString.
            area.AreaName = dt.Rows.Count > 0 ? dt.Rows[0]["AreaName"].ToString() : "";
            area.Rules = dt.Rows.Count > 0 ? dt.Rows[0]["Rules"].ToString() : "";
            return area;
        }

        public int delGArea(int id)
        {
            return SqlHelper.ExecuteNonQuery("delete from Game_Area where ID=@p0", id);
        }
    }
}
