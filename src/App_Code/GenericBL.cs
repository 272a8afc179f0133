/*
 * Appends timestamped, pipe-separated lines to one log file under App_Data, with ErrorLog passing
 * straight through to the same writer. It also looks up a user's Diet session id in a SQLite
 * database whose connection string comes from the signed-in user held in session state.
 */
using System;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;
using FT.iNetNet;

namespace FT.GenericBL
{
    public class LogWriter
    {
        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            // The file is created on the first write, and each call adds exactly one line.
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data/BackOffice.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + strMessage + Environment.NewLine);
        }
    }

    public class ErrorLog
    {
        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            LogWriter.WriteLog(strPage, strMethod, strMessage);
        }
    }

    public class CommonMethods
    {
        // The signed-in user's Diet session id for that group; iIndex picks which of the user's sessions (0: the first).
        public static string GetSessionId(string strUserId, string strGroupId, int iIndex)
        {
            // A signed-in user must be in session, because the connection string comes from that
            // user even though strUserId is passed in separately.
            using (SqliteConnection objConnection = new SqliteConnection(SessionManager.GetLoggedinUser.UserInfo.OCProfileDBConString))
            {
                objConnection.Open();
                // OFFSET skips iIndex rows in session-number order, so an iIndex of 2 returns the
                // user's third session.
                SqliteCommand objCommand = new SqliteCommand("SELECT sSessionId FROM tblDietSession WHERE sUserId = @UserId AND sGroupId = @GroupId ORDER BY iSessionNo LIMIT 1 OFFSET @Index", objConnection);
                objCommand.Parameters.AddWithValue("@UserId", strUserId);
                objCommand.Parameters.AddWithValue("@GroupId", strGroupId);
                objCommand.Parameters.AddWithValue("@Index", iIndex);
                object objSessionId = objCommand.ExecuteScalar();
                if (objSessionId == null)
                {
                    throw new Exception("No Diet session for user " + strUserId + " in group " + strGroupId);
                }
                return Convert.ToString(objSessionId);
            }
        }
    }
}
