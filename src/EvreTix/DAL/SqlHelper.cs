/*
 * Runs SQL against PostgreSQL for the BLL classes, opening a fresh connection from the EvreTix
 * connection string on each call and disposing it afterwards. ExecuteTable and ExecuteNonQuery
 * both go through Run, which quotes DATEDIFF units, binds values to @p0, @p1… by position and
 * hands the open command to a callback.
 */
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace EvreTix.DAL
{
    /// <summary>
    /// 在web.config的连接字符串上执行SQL，参数依次为@p0、@p1…
    /// </summary>
    public static class SqlHelper
    {
        public static DataTable ExecuteTable(string sql, params object[] values)
        {
            DataTable dt = new DataTable();
            Run(sql, values, cmd => new NpgsqlDataAdapter(cmd).Fill(dt));
            return dt;
        }

        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            int count = 0;
            Run(sql, values, cmd => count = cmd.ExecuteNonQuery());
            return count;
        }

        public static DataTable SelectWhere(string table, string where, string fields, string order)
        {
            // where must be non-empty because " where " is always written; a null or empty order
            // drops the order by clause.
            return ExecuteTable("select " + fields + " from " + table + " where " + where + (string.IsNullOrEmpty(order) ? "" : " order by " + order));
        }

        private static void Run(string sql, object[] values, System.Action<NpgsqlCommand> action)
        {
            // PostgreSQL takes DATEDIFF's unit (dd) as text, so it goes in quotes.
            sql = Regex.Replace(sql, @"DATEDIFF\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["EvreTix"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                // Value i binds to @pi, so ExecuteNonQuery(sql, x, y) fills @p0 with x and @p1
                // with y.
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                conn.Open();
                action(cmd);
            }
        }
    }
}
