/*
 * Loads back-office lookup lists from a SQLite database into one DataSet with a single batched
 * query.
 */
using System.Data;
using Mono.Data.Sqlite;

namespace FT.TradingBL
{
    public class Reports
    {
        // Table 0: the back-office products (sProductName, sProductValue); table 1: the financial years (sFinYr).
        public static DataSet BindBackOfficeData(string strConString)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection objConnection = new SqliteConnection(strConString))
            {
                SqliteDataAdapter objAdapter = new SqliteDataAdapter("SELECT sProductName, sProductValue FROM tblBackOfficeProduct ORDER BY iOrder; SELECT sFinYr FROM tblFinancialYear ORDER BY sFinYr DESC", objConnection);
                // Fill opens and closes the connection itself, and the two SELECTs become tables
                // Table and Table1 in statement order.
                objAdapter.Fill(ds);
            }
            return ds;
        }
    }
}
