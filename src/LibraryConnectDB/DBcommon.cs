/*
 * Runs SQL text given by the caller, with its parameters, on a new connection for each call, and
 * closes that connection in finally. Any SqlException is logged together with the SQL text and
 * then rethrown, so the caller still sees the failure and the log keeps the statement that caused
 * it.
 */
using System.Data;
using System.Data.SqlClient;
using MyLog;

namespace LibraryConnectDB
{
    /// <summary>
    /// Thực thi câu lệnh SQL có tham số
    /// </summary>
    public class DBcommon
    {
        protected const string TABLE_NAME = "DBcommon";

        /// <summary>
        /// Thực thi câu lệnh Select, trả về bảng dữ liệu
        /// </summary>
        public static DataTable GetDataTable_SQL(string strSQL, params SqlParameter[] parameters)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandType = CommandType.Text;
            // AddRange attaches the caller's SqlParameter objects to this command. A parameter
            // already held by another command's collection makes it throw ArgumentException; this
            // happens before the try, so that error is not logged.
            cmd.Parameters.AddRange(parameters);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, strSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Thực thi câu lệnh Insert, Update, Delete
        /// </summary>
        /// <returns>Số dòng bị ảnh hưởng</returns>
        public static int doSQL(string strSQL, params SqlParameter[] parameters)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddRange(parameters);
            try
            {
                conn.Open();
                // The driver's count of affected rows; for statements that are not insert, update
                // or delete it is -1.
                return cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, strSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
    }
}
