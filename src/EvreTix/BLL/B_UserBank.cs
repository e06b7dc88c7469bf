/*
 * Reads UserBank rows through SqlHelper.SelectWhere, with where, field and order clauses built by
 * the caller.
 */
using System.Data;
using EvreTix.DAL;

namespace EvreTix.BLL
{
    public class B_UserBank
    {
        public DataTable Select_Where(string where, string fields, string order)
        {
            return SqlHelper.SelectWhere("UserBank", where, fields, order);
        }
    }
}
