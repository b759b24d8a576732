/*
 * Reads and writes rows of the tbPhanQuyen_User table through ADO.NET. Most calls go to stored
 * procedures named by the constants below or written inline, and a few use SQL text that is either
 * parameterized or concatenated. Static methods take their inputs as arguments. The instance
 * methods doInsert, doUpdate, doUpdateHidden and doDelete read the object's properties, so those
 * properties must be set before the call. Each method that uses AccessDB gets a connection from
 * new AccessDB().Conn, runs one command and closes it in finally; most failures are logged with
 * TABLE_NAME and rethrown, while some methods return null or -1 instead.
 */
using System;
using System.Data.SqlClient;
using System.Data;
namespace Library.Business
{
    /// <summary>
    /// An instance holds one row's values in its properties, plus UserName_find, which names the
    /// row that an update, hide or delete should target.
    /// </summary>
    public class Cls_PhanQuyen_User
    {
        #region QUERY
        /// <summary>
        /// Stored procedure names; other procedure names such as st_PhanQuyen_User_Count and
        /// st_processSQL are written inline in the methods that use them.
        /// </summary>
        protected const string st_PhanQuyen_User_Insert = "st_PhanQuyen_User_Insert";
        protected const string st_PhanQuyen_User_Update = "st_PhanQuyen_User_Update";
        protected const string st_PhanQuyen_User_Update_Hidden = "st_PhanQuyen_User_Update_Hidden";
        protected const string st_PhanQuyen_User_Delete = "st_PhanQuyen_User_Delete";
        protected const string st_PhanQuyen_User_SelectAll = "st_PhanQuyen_User_SelectAll";
        protected const string st_PhanQuyen_User_SelectAll_Key = "st_PhanQuyen_User_SelectAll_Key";
        protected const string st_PhanQuyen_User_SelectByID = "st_PhanQuyen_User_SelectByID";
        protected const string st_PhanQuyen_User_SelectByID_Stand = "st_PhanQuyen_User_SelectByID_Stand";
        #endregion
        #region DECLARE PROPERTY
        /// <summary>
        /// Passed as the first argument of every setLog call in this class, so log entries from
        /// here carry the table name.
        /// </summary>
        protected const string TABLE_NAME = "tbPhanQuyen_User";
        /// <summary>
        /// The fn_ names are used as DataRow column keys in the controller and, with "@" prepended,
        /// as parameter names, so changing one affects both uses.
        /// </summary>
        public const string fn_UserName = "UserName";
        /// <summary>
        /// The len_ values are applied as parameter sizes only in CapNhatLaiMatKhau; every other
        /// method adds its parameters without a size.
        /// </summary>
        public const int len_UserName = 100;
        public const string fn_HoTen = "HoTen";
        public const int len_HoTen = 100;
        public const string fn_Password = "Password";
        public const int len_Password = 150;
        public const string fn_NhomSuDung = "NhomSuDung";//4
        public const int len_NhomSuDung = 4;
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1; //Bit
        #endregion
        /// <summary>
        /// Returns the rows whose UserName and Password both equal the arguments, as returned by
        /// DBcommon.GetDataTable_SQL.
        /// </summary>
        public static DataTable GetData_UserName_Password(string userName, string password)
        {
            try
            {
                // The WHERE clause needs both columns to match, so an unknown name and a wrong
                // password produce the same result.
                string strSql = "SELECT * FROM tbPhanQuyen_User WHERE UserName=@UserName AND Password=@Password";
                SqlParameter _userName = new SqlParameter(Cls_PhanQuyen_User.fn_UserName, SqlDbType.NVarChar);
                _userName.Value = userName;
                SqlParameter _password = new SqlParameter(Cls_PhanQuyen_User.fn_Password, SqlDbType.NVarChar);
                _password.Value = password;

                return DBcommon.GetDataTable_SQL(strSql, _userName, _password);
            }
            catch (Exception er)
            {
                // Any exception, including one from DBcommon, is rethrown to the caller without
                // logging.
                throw er;
            }       
        }
        /// <summary>
        /// Sets a new Password for one UserName using parameterized text SQL instead of a stored
        /// procedure.
        /// </summary>
        public static bool CapNhatLaiMatKhau(string userName, string matKhauMoi)
        {
            try
            {
                string strSql = "UPDATE tbPhanQuyen_User Set Password=@Password WHERE UserName=@UserName";
                SqlParameter _userName = new SqlParameter(Cls_PhanQuyen_User.fn_UserName, SqlDbType.NVarChar, Cls_PhanQuyen_User.len_UserName);
                _userName.Value = userName;
                SqlParameter _password = new SqlParameter(Cls_PhanQuyen_User.fn_Password, SqlDbType.NVarChar, Cls_PhanQuyen_User.len_Password);
                _password.Value = matKhauMoi;
                // Gives true only when DBcommon.doSQL returns more than zero; a result of zero or
                // less gives false.
                if (DBcommon.doSQL(strSql, _userName, _password) > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Instance field; the static methods getDataTable_Time and getDataTable_Where declare
        /// their own local sSQL and do not touch this field.
        /// </summary>
        protected string sSQL;
        #region === PROPERTY SET ===  
        /// <summary>
        /// Key of the existing row that doUpdate, doUpdateHidden and doDelete target. It is kept
        /// apart from UserName so doUpdate can send both the old and the new name when a row is
        /// renamed.
        /// </summary>
        private string _userName_find;
        public string UserName_find
        {
            get { return _userName_find; }
            set { _userName_find = value; }
        }
        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _hoTen;
        public string HoTen
        {
            get { return _hoTen; }
            set { _hoTen = value; }
        }
        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// Sent as SqlDbType.Int by doInsert and doUpdate.
        /// </summary>
        private int _nhomSuDung;
        public int NhomSuDung
        {
            get { return _nhomSuDung; }
            set { _nhomSuDung = value; }
        }
        /// <summary>
        /// Sent as a Bit parameter only by doInsert and doUpdateHidden; doUpdate does not send it.
        /// </summary>
        private bool _hidden;
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion
        #region === METHOD UPDATE ===
        /// <summary>
        /// Leaves the strings null, NhomSuDung 0 and Hidden false until the properties are set.
        /// </summary>
        public Cls_PhanQuyen_User()
        {
        }
        /// <summary>
        /// Does not set UserName_find, so it must still be assigned before doUpdate, doUpdateHidden
        /// or doDelete.
        /// </summary>
        public Cls_PhanQuyen_User(string username, string hoten, string password, int nhomsudung, bool hidden)
        {
            _userName = username;
            _hoTen= hoten;
            _password = password;
            _nhomSuDung = nhomsudung;
            _hidden = hidden;
        }
        #endregion 
        #region === STATIC ===
     
        /// <summary>
        /// Đếm số mẩu tin trong table
        /// </summary>
        public static int countRows(bool Hidden)
        {
            // Counts rows through st_PhanQuyen_User_Count, filtered by the Hidden bit.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_Count", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Hidden, SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();
                // The scalar is cast straight to int. A null or non-int result raises
                // InvalidCastException, which the SqlException handler below does not log.
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(Cls_PhanQuyen_User.TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                // Runs on success and failure alike, so the command is disposed and the connection
                // closed even when an exception is rethrown.
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
      
        /// <summary>
        /// Kiểm tra khóa này có bị lặp hay không
        /// </summary>
        public bool Exits_Key()
        {
            // Checks the UserName property, not UserName_find, against
            // st_PhanQuyen_User_Count_Key.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_Count_Key", conn);
            comm.CommandType = CommandType.StoredProcedure;
            
            try
            {
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_UserName, SqlDbType.NVarChar).Value = UserName;
                conn.Open();
                // True only for a count of exactly 1. A count of 0 gives false, and so would a
                // count of 2.
                if ((int)comm.ExecuteScalar() == 1)
                    return true;
                else
                    return false;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(Cls_PhanQuyen_User.TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Kiểm tra khóa này có bị lặp hay không
        /// </summary>
        /// <param name="key_UserName">Tên đăng nhập cần kiểm tra</param>
        public static bool Exits_Key(string key_UserName)
        {
            // Same check as the instance overload, but on the argument; "@UserName" is the same
            // text as "@" + fn_UserName.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_Count_Key", conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                comm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value =key_UserName;
                conn.Open();
                if ((int)comm.ExecuteScalar() == 1)
                    return true;
                else
                    return false;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
    
        /// <summary>
        /// Mẫu tin rỗng
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new AccessDB().Conn;
            // TOP 0 returns the column schema with no rows, so the caller gets an empty table
            // shaped like tbPhanQuyen_User.
            SqlCommand comm = new SqlCommand("Select Top 0 * From tbPhanQuyen_User", conn);
            comm.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable dt = new DataTable();
                conn.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Lấy danh sách các khóa chính
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Fills from st_PhanQuyen_User_SelectAll_Key with no parameters.
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_SelectAll_Key, conn);
            comm.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable dt = new DataTable();
                conn.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Lấy về danh sách tài khoản theo điều kiện
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended with no space or keyword added, so the caller supplies the
                // whole clause: " WHERE Hidden=0" gives "SELECT * FROM tbPhanQuyen_User WHERE
                // Hidden=0".
                string sSQL = "SELECT * FROM tbPhanQuyen_User" + strWhere;
                // getDataTable_SQL_pro logs and rethrows a SqlException, which is caught here so
                // the caller gets null instead; other exception types still propagate.
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }
        /// <summary>
        /// Lấy về danh sách tài khoản theo điều kiện và thứ tự sắp xếp
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // A blank or all-space argument adds nothing, while a null argument makes Trim
                // throw NullReferenceException, which the SqlException handler does not catch.
                if (FieldSort.Trim().Length == 0)
                    FieldSort = "";
                else
                    FieldSort = " Order By " + FieldSort;

                if (strWhere.Trim().Length == 0)
                    strWhere = "";
                else
                    strWhere = " WHERE " + strWhere;
                // For strWhere "Hidden=0" and FieldSort "HoTen" this builds "SELECT * FROM
                // tbPhanQuyen_User WHERE Hidden=0 Order By HoTen".
                string sSQL = "SELECT * FROM tbPhanQuyen_User" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }
        /// <summary>
        /// Hàm thực thi và trả dữ liệu change 
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            //xây dựng câu lệnh SQL chính
            SqlConnection conn = new AccessDB().Conn;
            // The whole SQL text goes to the procedure st_processSQL as the single @sSQL argument,
            // and whatever result set comes back fills the table.
            SqlCommand comm = new SqlCommand("st_processSQL", conn);
            comm.CommandType = CommandType.StoredProcedure;
            DataTable dt = new DataTable();
            try
            {
                comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                conn.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                // Unlike the other loggers, this one records the SQL text in front of the error
                // message.
                new MyLog.Log_DB().setLog(TABLE_NAME, (sSQL +" - " + e.Message));
                throw e;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Hàm thực thi và trả dữ liệu
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Fills from st_PhanQuyen_User_SelectAll with no filter parameters.
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_SelectAll, conn);
            comm.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter adapter = new SqlDataAdapter(comm);
            DataTable dt = new DataTable();
            try
            {      
                conn.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Hàm thực thi và trả dữ liệu
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Returns only the rows selected by st_PhanQuyen_User_SelectAll_Hidden for the given
            // Hidden bit.
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_SelectAll_Hidden", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Hidden, SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter adapter = new SqlDataAdapter(comm);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (adapter != null) adapter.Dispose();
                if (dt != null) dt.Dispose();
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
       /// <summary>
        /// Hàm thực thi và trả về dữ liệu
        /// </summary>
        /// <param name="key_UserName">Tên đăng nhập cần lấy</param>
        public static DataTable getDataTable_My(string key_UserName)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_SelectByID, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                conn.Open();
                // Adding the parameter after Open works because the command runs only when Fill
                // executes it.
                comm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = key_UserName;
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
    
        /// <summary>
        /// Lấy về các tài khoản liên quan theo NhomSuDung
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Filters by both NhomSuDung and Hidden, and rethrows after logging on failure.
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_SelectByNhomSuDung", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@" + fn_NhomSuDung, SqlDbType.Int).Value = NhomSuDung;
            comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Hidden, SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Lấy về các tài khoản liên quan theo NhomSuDung
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Filters by NhomSuDung alone through the _All procedure.
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_SelectByNhomSuDung_All", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@" + fn_NhomSuDung, SqlDbType.Int).Value = NhomSuDung;
            try
            {
                conn.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                // This overload returns null after logging instead of rethrowing, so callers must
                // check for null.
                return null;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
    

        /// <summary>
        /// Đếm 
        /// </summary>
        public static int countByNhomSuDung(int NhomSuDung,bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Counts by NhomSuDung and Hidden. The int NhomSuDung is bound as NVarChar, while the
            // other methods bind it as Int.
            SqlCommand comm = new SqlCommand("st_PhanQuyen_User_CountByNhomSuDung", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@" + fn_NhomSuDung, SqlDbType.NVarChar).Value = NhomSuDung;
            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Hàm thực thi insert update delete
        /// </summary>
        /// <param name="sSQL">Ngôn ngữ sql là Insert-update-delete</param>
        public static bool doSQL(string sSQL)
        {
            // Sends a statement through the same st_processSQL procedure as getDataTable_SQL_pro,
            // but discards any result.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_processSQL", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
                // Never returns false: success gives true, and a SqlException is rethrown without
                // logging.
                return true;
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
      
        #endregion
        #region  === NON-STATIC ===
        /// <summary>
        /// Ghi dữ liệu xuống bảng tài khoản
        /// </summary>
        public int doInsert()
        {
            // Inserts a row from all five properties, Hidden included.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_Insert, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_UserName, SqlDbType.NVarChar).Value = UserName;
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_HoTen, SqlDbType.NVarChar).Value = HoTen;
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Password, SqlDbType.NVarChar).Value = Password;
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_NhomSuDung, SqlDbType.Int).Value = NhomSuDung;
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Hidden, SqlDbType.Bit).Value = Hidden;
                conn.Open();
                comm.ExecuteNonQuery();
                // Returns 1 whenever ExecuteNonQuery does not throw, whatever the number of rows
                // affected.
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Lưu dữ liệu xuống bảng tài khoản
        /// </summary>
        public int doUpdate()
        {
            // Sends UserName_find together with the new values. Hidden is not sent, so changing it
            // goes through doUpdateHidden.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_Update, conn);
            comm.CommandType = CommandType.StoredProcedure;
            try
            {
                conn.Open();
                comm.Parameters.Add("@UserName_find", SqlDbType.NVarChar).Value = UserName_find;
                comm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName;
                comm.Parameters.Add("@HoTen", SqlDbType.NVarChar).Value = HoTen;
                comm.Parameters.Add("@Password", SqlDbType.NVarChar).Value = Password;
                comm.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
              
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
           
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Đổi tên đăng nhập trong bảng tài khoản
        /// </summary>
        public static int doUpdate_KEY(string Key_UserName_Old, string Key_UserName_New)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Changes the key with parameterized text SQL. A UserName_old that matches no row
            // still returns 1.
            string sql = "Update tbPhanQuyen_User Set UserName=@UserName_New Where UserName=@UserName_old";
            SqlCommand comm = new SqlCommand(sql, conn);
            comm.CommandType = CommandType.Text;
            try
            {
                comm.Parameters.Add("@UserName_New", SqlDbType.NVarChar).Value = Key_UserName_New;
                comm.Parameters.Add("@UserName_old", SqlDbType.NVarChar).Value = Key_UserName_Old;
                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Cập nhật trạng thái ẩn của tài khoản
        /// </summary>
        public int doUpdateHidden()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Targets the row by UserName_find, bound under the @UserName parameter name.
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_Update_Hidden, conn);
            comm.CommandType = CommandType.StoredProcedure;
            try
            {
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_UserName, SqlDbType.NVarChar).Value = UserName_find;
                comm.Parameters.Add("@" + Cls_PhanQuyen_User.fn_Hidden, SqlDbType.Bit).Value =  Hidden;
                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                // Returns -1 after logging instead of rethrowing, so a failure reaches the caller
                // only through the return value.
                return -1;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Xóa dữ liệu trong bảng tài khoản
        /// </summary>
        public int doDelete()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand(st_PhanQuyen_User_Delete, conn);
            comm.CommandType = CommandType.StoredProcedure;
            try
            {
                // Deletes by UserName_find and, like doUpdateHidden, returns -1 on a SqlException
                // instead of throwing.
                comm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName_find;
                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                return -1;
            }
            finally
            {
                if (comm != null) comm.Dispose();
                if (conn != null) conn.Close();
            }
        }
        #endregion
    }
}
