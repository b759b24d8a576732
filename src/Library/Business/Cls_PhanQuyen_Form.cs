/*
 * Reads and writes rows of tbPhanQuyen_Form: an instance carries one row's values, and the static
 * methods query, count or run raw SQL against the table. Each method that touches the database
 * directly gets a connection from a new AccessDB and builds one SqlCommand, either a stored
 * procedure or text. It opens the connection and runs the command, then disposes the command and
 * closes the connection in finally. All instance write methods except doInsert find the existing
 * row through ID_Form_find, so callers must set it first, and doSortList renumbers the table by
 * calling doUpdateList once per row. On SqlException most methods log the message under the table
 * name through Log_DB and rethrow; a few return -1, "", null or false, and doSQL rethrows without
 * logging.
 */
using System;
using System.Data.SqlClient;
using MyLog;
using System.Data;
using LibraryConnectDB;

namespace Library.Business
{
    /// <summary>
    /// Thông tin chứ năng (form) sử dụng trong ứng dụng
    /// </summary>
    public class Cls_PhanQuyen_Form
    {
        /// <summary>
        /// Names of the stored procedures most methods call; a few methods name other procedures or
        /// SQL text inline.
        /// </summary>
        protected const string st_PhanQuyen_Form_Insert = "st_PhanQuyen_Form_Insert";
        protected const string st_PhanQuyen_Form_Update = "st_PhanQuyen_Form_Update";
        protected const string st_PhanQuyen_Form_Update_Hidden = "st_PhanQuyen_Form_Update_Hidden";
        protected const string st_PhanQuyen_Form_Delete = "st_PhanQuyen_Form_Delete";

        protected const string st_PhanQuyen_Form_SelectAll = "st_PhanQuyen_Form_SelectAll";
        protected const string st_PhanQuyen_Form_SelectAll_Key = "st_PhanQuyen_Form_SelectAll_Key";
        protected const string st_PhanQuyen_Form_SelectByID = "st_PhanQuyen_Form_SelectByID";
        protected const string st_PhanQuyen_Form_SelectByID_Stand = "st_PhanQuyen_Form_SelectByID_Stand";

        /// <summary>
        /// Table name passed to Log_DB as the source of every error logged here.
        /// </summary>
        protected const string TABLE_NAME = "tbPhanQuyen_Form";

        /// <summary>
        /// Each fn_ constant is the column name used to index a DataRow when reading this table, as
        /// doSortList and the controller do.
        /// </summary>
        public const string fn_ViTriRec = "ViTriRec";
        public const int len_ViTriRec = 4;
        /// <summary>
        /// Position number used for ordering: getDataTable_Where always sorts by it first, and
        /// doSortList rewrites it as 1..n.
        /// </summary>
        public int ViTriRec { get { return _viTriRec; } set { _viTriRec = value; } }
        private int _viTriRec;

        public const string fn_ID_Form = "ID_Form";
        public const int len_ID_Form = 60;
        /// <summary>
        /// Key of the row that already exists in the table. doUpdate, doUpdateHidden, doUpdateList
        /// and doDelete use it to find the row, so it must be set before those calls; the
        /// constructor with values does not set it.
        /// </summary>
        public string ID_Form_find { get { return _iD_Form_find; } set { _iD_Form_find = value; } }
        private string _iD_Form_find;
        /// <summary>
        /// Key written by doInsert, and in doUpdate the new key given to the row found by
        /// ID_Form_find; Exits_Key() checks this value, not ID_Form_find.
        /// </summary>
        public string ID_Form { get { return _iD_Form; } set { _iD_Form = value; } }
        private string _iD_Form;

        public const string fn_ID_Module = "ID_Module";
        public const int len_ID_Module = 4;
        public int ID_Module { get { return _iD_Module; } set { _iD_Module = value; } }
        private int _iD_Module;

        public const string fn_DienGiai = "DienGiai";
        public const int len_DienGiai = 80;
        public string DienGiai { get { return _dienGiai; } set { _dienGiai = value; } }
        private string _dienGiai;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        /// <summary>
        /// Written only by doInsert and doUpdateHidden; doUpdate does not send it.
        /// </summary>
        public bool Hidden { get { return _hidden; } set { _hidden = value; } }
        private bool _hidden;

        /// <summary>
        /// Nội dung câu lệnh Select
        /// </summary>
        protected string sSQL;

        /// <summary>
        /// Khởi tạo đối tượng dữ liệu
        /// </summary>
        public Cls_PhanQuyen_Form()
        {
        }

        /// <summary>
        /// Khởi tạo đối tượng dữ liệu
        /// </summary>
        public Cls_PhanQuyen_Form(int vitrirec, string id_form, int id_module, string diengiai, bool hidden)
        {
            _viTriRec = vitrirec;
            _iD_Form = id_form;
            _iD_Module = id_module;
            _dienGiai = diengiai;
            _hidden = hidden;
        }
        /// <summary>
        /// Thực hiện đếm số dòng trong bảng tbPhanQuyen_Form theo Hidden
        /// </summary>
        public static int countRows(bool Hidden)
        {

            SqlConnection conn = new AccessDB().Conn;
            // Counts rows through st_PhanQuyen_Form_Count, filtered by the Hidden flag sent as a
            // bit parameter.
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_Count", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                // ExecuteScalar returns object, so the procedure's count must come back as an int
                // for this unboxing cast to succeed.
                return (int)cmd.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Kiểm tra khóa chính ID_Form đã tồn tại trong bảng tbPhanQuyen_Form
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // This overload checks the instance's ID_Form, so set ID_Form (not ID_Form_find)
                // before calling.
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
                conn.Open();
                // Only a count of exactly 1 gives true; a count of 0, or a count above 1, gives
                // false.
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Kiểm tra khóa chính ID_Form đã tồn tại trong bảng tbPhanQuyen_Form
        /// </summary>
        public static bool Exits_Key(string key_ID_Form)
        {
            // Same check as the instance overload but for a key passed in;
            // Controller_PhanQuyen_Form.doCHECK uses this one to reject new rows with an existing
            // key.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = key_ID_Form;
                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable không có dữ liệu thuộc tính bảng tbPhanQuyen_Form mục đích lấy cấu trúc bảng
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new AccessDB().Conn;
            // TOP 0 returns no rows, so Fill only builds the columns, giving an empty table with
            // this table's schema.
            SqlCommand cmd = new SqlCommand("Select Top 0 * From tbPhanQuyen_Form", conn);
            cmd.CommandType = CommandType.Text;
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
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng tbPhanQuyen_Form theo điều kiện KEY
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Loads whatever st_PhanQuyen_Form_SelectAll_Key returns; no parameters are sent.
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_SelectAll_Key, conn);
            cmd.CommandType = CommandType.StoredProcedure;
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
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng tbPhanQuyen_Form theo điều kiện
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended with no space or keyword added, so the caller passes the
                // whole clause with its leading space: " WHERE Hidden = 1" gives "SELECT * FROM
                // tbPhanQuyen_Form WHERE Hidden = 1", and an empty string returns every row.
                string sql = "SELECT * FROM tbPhanQuyen_Form" + strWhere;
                return getDataTable_SQL_pro(sql);
            }
            catch (SqlException)
            {
                return null;
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng tbPhanQuyen_Form theo điều kiện
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // ViTriRec is always the first sort key; a non-blank FieldSort only adds
                // tie-breakers after it.
                if (FieldSort.Trim().Length == 0) FieldSort = " Order By ViTriRec";
                else FieldSort = " Order By ViTriRec," + FieldSort;
                // WHERE is added here, so strWhere holds only the condition; blank or
                // whitespace-only input means no filter.
                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;
                // Example: strWhere "Hidden = 0" and FieldSort "ID_Form" give "SELECT * FROM
                // tbPhanQuyen_Form WHERE Hidden = 0 Order By ViTriRec,ID_Form"; both blank give
                // "SELECT * FROM tbPhanQuyen_Form Order By ViTriRec".
                string sql = "SELECT * FROM tbPhanQuyen_Form" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sql);
            }
            catch (SqlException)
            {
                return null;
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng theo câu lệnh
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            // The statement text is not run as a text command; it is passed as @sSQL to the stored
            // procedure st_processSQL, and the rows that procedure returns fill the table.
            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            DataTable dt = new DataTable();
            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                // The logged message starts with the SQL text, so the failing statement is visible
                // in the log.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng tbPhanQuyen_Form
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Every row, as returned by st_PhanQuyen_Form_SelectAll.
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_SelectAll, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable theo Hidden
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Rows filtered by the Hidden bit through st_PhanQuyen_Form_SelectAll_Hidden.
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_SelectAll_Hidden", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (da != null) da.Dispose();
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện trả về 1 Datatable lấy tất cả thuộc tính trong bảng tbPhanQuyen_Form theo mã key
        /// </summary>
        public static DataTable getDataTable_My(string key_ID_Form)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Rows for one key through st_PhanQuyen_Form_SelectByID; the parameter is added after
            // the connection opens, which still comes before Fill runs the command.
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_SelectByID, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                conn.Open();
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = key_ID_Form;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Lấy giá trị ViTriRec lớn nhất trong bảng tbPhanQuyen_Form
        /// </summary>
        /// <returns>Trả về số, 0 nếu bảng rỗng</returns>
        public static int getMaxSTT()
        {
            string strSQL = "SELECT Max(ViTriRec) FROM tbPhanQuyen_Form";
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(strSQL, conn);

            try
            {
                conn.Open();
                cmd.CommandType = CommandType.Text;
                // MAX over an empty table yields NULL, which arrives as DBNull and becomes ""
                // through ToString, so 0 is returned; rows numbered 1, 2 and 5 give "5" and so 5.
                string iTemp = cmd.ExecuteScalar().ToString();
                if (iTemp == "") return 0;
                return int.Parse(iTemp);
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Lấy ID_Form theo số thứ tự
        /// </summary>
        /// <returns>Trả về ID_Form, chuỗi rỗng nếu không có</returns>
        public static string getIdBySTT(int STT)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Looks up the key stored at a given position through st_PhanQuyen_Form_getIDbySTT.
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_getIDbySTT", conn);
            try
            {
                conn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
                string temp = cmd.ExecuteScalar().ToString();
                // A DBNull result becomes "" through ToString and is returned unchanged, so ""
                // means no key was found.
                if (temp == "") return "";
                return temp;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Unlike most methods here, a database error is logged and reported as "" rather
                // than rethrown, so callers see an error and a missing position the same way.
                return "";
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện câu lệnh SQL lưu trong biến sSQL
        /// </summary>
        /// <param name="sSQL">Câu lệnh SQL cần gởi thực hiện</param>
        /// <returns>Trả về đúng hoặc sai</returns>
        public static bool doSQL(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Runs any statement text through the same st_processSQL procedure as
            // getDataTable_SQL_pro, but with ExecuteNonQuery, so no rows come back.
            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                // Rethrows without logging, so this method returns true or throws and never
                // returns false.
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện lưu dữ liệu bảng theo đối tượng
        /// </summary>
        public int doInsert()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_Insert, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // All five columns are sent, including ViTriRec and Hidden; ID_Form_find plays no
                // part in an insert.
                cmd.Parameters.Add("@ViTriRec", SqlDbType.Int).Value = ViTriRec;
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
                cmd.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
                cmd.Parameters.Add("@DienGiai", SqlDbType.NVarChar).Value = DienGiai;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                conn.Open();
                cmd.ExecuteNonQuery();
                // Returns 1 on success; failures come back as exceptions after logging, never as
                // another number.
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện Sửa dữ liệu bảng theo đối tượng
        /// </summary>
        public int doUpdate()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_Update, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                conn.Open();
                // ID_Form_find picks the row and ID_Form is its new key, so one call can rename
                // the key and change ID_Module and DienGiai. ViTriRec and Hidden are not sent;
                // doUpdateList and doUpdateHidden change those.
                cmd.Parameters.Add("@ID_Form_find", SqlDbType.NVarChar).Value = ID_Form_find;
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
                cmd.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
                cmd.Parameters.Add("@DienGiai", SqlDbType.NVarChar).Value = DienGiai;
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Thực hiện sửa khóa ID_Form
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Form_Old, string Key_ID_Form_New)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Parameterized UPDATE that renames a key from the old value to the new one; the count
            // of changed rows is ignored, so 1 is returned even when no row had the old key.
            string strSQL = "Update tbPhanQuyen_Form Set ID_Form=@ID_Form_New Where ID_Form=@ID_Form_old";
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandType = CommandType.Text;
            try
            {
                cmd.Parameters.Add("@ID_Form_New", SqlDbType.NVarChar).Value = Key_ID_Form_New;
                cmd.Parameters.Add("@ID_Form_old", SqlDbType.NVarChar).Value = Key_ID_Form_Old;
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện Sửa Hidden
        /// </summary>
        public int doUpdateHidden()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_Update_Hidden, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // The procedure's @ID_Form parameter receives ID_Form_find, the key of the row to
                // change.
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form_find;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Errors are logged and reported as -1 rather than thrown.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện Sửa ViTriRec
        /// </summary>
        public int doUpdateList()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_PhanQuyen_Form_Update_List", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // Writes only the position number of the row found by ID_Form_find.
                cmd.Parameters.Add("@ViTriRec", SqlDbType.Int).Value = ViTriRec;
                cmd.Parameters.Add("@ID_Form_find", SqlDbType.NVarChar).Value = ID_Form_find;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Returns -1 after logging; doSortList checks for this value to stop at the first
                // failing row.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Thực hiện xóa dữ liệu bảng theo đối tượng
        /// </summary>
        public int doDelete()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_PhanQuyen_Form_Delete, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // Deletes the row whose key is in ID_Form_find; ID_Form is not used here.
                cmd.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form_find;
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Returns -1 after logging on SqlException, so a caller must check the result to
                // know the row was removed.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Thực hiện đánh số lại ViTriRec theo thứ tự hiện có
        /// </summary>
        public bool doSortList()
        {
            // Rows are read in their current order, with ties on ViTriRec broken by ID_Form, so
            // renumbering keeps that order. This call sits outside the try, so its SqlException
            // reaches the caller after being logged.
            DataTable dt = getDataTable_SQL_pro("SELECT ViTriRec,ID_Form FROM tbPhanQuyen_Form Order by ViTriRec,ID_Form");
            try
            {
                int STT = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // Positions are rewritten as 1, 2, 3 and so on: rows (3,"B"), (3,"A"), (7,"C")
                    // are read as A, B, C and get 1, 2 and 3.
                    STT++;
                    // Each doUpdateList call reuses this instance's ID_Form_find and ViTriRec, so
                    // after the loop they hold the last row's values in place of what the caller
                    // had set.
                    ID_Form_find = dr[fn_ID_Form].ToString();
                    ViTriRec = STT;
                    // The first failed row stops the loop with false; rows already written keep
                    // their new numbers.
                    if (doUpdateList() == -1) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any other exception inside the loop is logged and turned into false.
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return false;
            }
            finally
            {
                if (dt != null) dt.Dispose();
            }
        }
    }
}
