/*
 * Reads and writes rows of tbPhanQuyen_Module, holding one row's values in instance properties and
 * reaching SQL Server through named stored procedures or, for free-form SQL text, through
 * st_processSQL. Each database call builds its own connection from AccessDB, runs one command and
 * closes the connection in finally, so calls share no connection; the only order needed is to set
 * the properties before an instance write. Static readers return DataTables. doInsert sends
 * ID_Module, TenModule and Hidden, while doUpdate, doUpdateHidden and doDelete find the existing
 * row through ID_Module_find. Most methods log SQL errors to Log_DB under TABLE_NAME and rethrow;
 * doUpdateHidden and doDelete return -1 instead, doSQL rethrows without logging, and
 * getDataTable_Time and getDataTable_Where return null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyLog;
using Library;

namespace Library.Business
{
    public class Cls_PhanQuyen_Module
    {
        /// <summary>
        /// Stored procedure names, passed as CommandText with CommandType.StoredProcedure, so each
        /// must exist on the server under exactly this name; the count procedures used by countRows
        /// and Exits_Key are written inline instead.
        /// </summary>
        protected const string st_PhanQuyen_Module_Insert = "st_PhanQuyen_Module_Insert";
        protected const string st_PhanQuyen_Module_Update = "st_PhanQuyen_Module_Update";
        protected const string st_PhanQuyen_Module_Update_Hidden = "st_PhanQuyen_Module_Update_Hidden";
        protected const string st_PhanQuyen_Module_Delete = "st_PhanQuyen_Module_Delete";
        protected const string st_PhanQuyen_Module_SelectAll = "st_PhanQuyen_Module_SelectAll";
        protected const string st_PhanQuyen_Module_SelectAll_Key = "st_PhanQuyen_Module_SelectAll_Key";
        protected const string st_PhanQuyen_Module_SelectByID = "st_PhanQuyen_Module_SelectByID";
        protected const string st_PhanQuyen_Module_SelectByID_Stand = "st_PhanQuyen_Module_SelectByID_Stand";
        /// <summary>
        /// Tag passed to Log_DB.setLog together with each logged SQL error message.
        /// </summary>
        protected const string TABLE_NAME = "tbPhanQuyen_Module";
        //Danh sách các trường đưa ra hàm sử dụng
        public const string fn_ID_Module = "ID_Module"; public const int len_ID_Module = 4;
        public const string fn_TenModule = "TenModule"; public const int len_TenModule = 80;
        public const string fn_Hidden = "Hidden"; public const int len_Hidden = 1;
        protected string sSQL;
        private int _iD_Module_find;
        private int _iD_Module;
        private string _tenModule;
        private bool _hidden;
        public int ID_Module_find
        {
            get { return _iD_Module_find; }
            set { _iD_Module_find = value; }
        }
        public int ID_Module
        {
            get
            {
                return _iD_Module;
            }
            set
            {
                _iD_Module = value;
            }
        }
        public string TenModule
        {
            get
            {
                return _tenModule;
            }
            set
            {
                _tenModule = value;
            }
        }
        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
            }
        }
        //-------------------------CONSTRUCTORS--------------------
        public Cls_PhanQuyen_Module()
        {
        }
        /// <summary>
        /// Fills the row values but leaves ID_Module_find at 0, so it must be set separately before
        /// doUpdate, doUpdateHidden or doDelete.
        /// </summary>
        public Cls_PhanQuyen_Module(int id_module, string tenmodule, bool hidden)
        {
            _iD_Module = id_module;
            _tenModule = tenmodule;
            _hidden = hidden;

        }

        /// <summary>
        /// Returns the scalar of st_PhanQuyen_Module_Count for the given Hidden bit. The result is
        /// unboxed straight to Int32, so the procedure must return an int; a NULL or non-int result
        /// makes the cast throw, and that exception is not caught by the SqlException handler.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_PhanQuyen_Module_Count", myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnect.Open();
                return (Int32)myCommand.ExecuteScalar();
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        /// <summary>
        /// Checks whether a row with the current ID_Module exists through
        /// st_PhanQuyen_Module_Count_Key. Only a result equal to a boxed Int32 of 1 gives true: a
        /// count of 0 or 2, or a 1 of another numeric type such as bigint, gives false, and a null
        /// result throws NullReferenceException.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_PhanQuyen_Module_Count_Key", myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
                myConnect.Open();
                if (myCommand.ExecuteScalar().Equals(1))
                    return true;
                return false;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        /// <summary>
        /// Same check as the instance overload, but for the key passed in rather than the ID_Module
        /// property.
        /// </summary>
        public static bool Exits_Key(int key_ID_Module)
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_PhanQuyen_Module_Count_Key", myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = key_ID_Module;
                myConnect.Open();
                if (myCommand.ExecuteScalar().Equals(1))
                    return true;
                return false;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        /// <summary>
        /// Returns an empty table that still carries the columns of tbPhanQuyen_Module, since Top 0
        /// fetches the schema and no rows; new rows can be added to it with the right column names
        /// and types.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("Select Top 0 * From tbPhanQuyen_Module", myConnect);
            myCommand.CommandType = CommandType.Text;
            try
            {

                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable myDT = new DataTable();
                myConnect.Open();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_SelectAll_Key, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {

                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable myDT = new DataTable();
                myConnect.Open();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        //Lấy dữ liệu từ 1 bảng, nhưng có tham số thời gian, String tham số phải chuẩn SQL
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended with no separator or keyword, so it must start with a space
                // and its own clause: " WHERE Hidden = 1" gives "SELECT * FROM tbPhanQuyen_Module
                // WHERE Hidden = 1". The text runs as it stands and must be valid SQL.
                string _sSQL = "SELECT * FROM tbPhanQuyen_Module" + strWhere;
                // getDataTable bên dưới, dùng store processSQL
                return getDataTable_SQL_pro(_sSQL);
            }
            catch (SqlException)
            {
                // getDataTable_SQL_pro has already logged the error before rethrowing, so here it
                // becomes a null result that callers must check.
                return null;
            }
        }
        /// <summary>
        /// Builds SELECT * FROM tbPhanQuyen_Module with an optional WHERE and ORDER BY and runs it
        /// through getDataTable_SQL_pro.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // Blank or whitespace-only arguments drop their clause, and the others get the
                // keyword prepended. For strWhere "Hidden = 0" and FieldSort "TenModule" the query
                // is "SELECT * FROM tbPhanQuyen_Module WHERE Hidden = 0 Order By TenModule". A
                // null argument makes Trim throw NullReferenceException, which is not caught here.
                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                string _sSQL = "SELECT * FROM tbPhanQuyen_Module" + strWhere + FieldSort;
                return getDataTable_SQL_pro(_sSQL);
            }
            catch (SqlException)
            {
                // As in getDataTable_Time, an SQL error that was already logged becomes a null
                // result.
                return null;
            }
        }
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnect);
            myCommand.CommandType = System.Data.CommandType.StoredProcedure;
            DataTable myDT = new DataTable();
            try
            {
                myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);

                myConnect.Open();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + e.Message);
                throw e;
            }
            finally
            {
                if (myDT != null) myDT.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        /// <summary>
        /// Returns the rows given by st_PhanQuyen_Module_SelectAll;
        /// Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu walks this table to
        /// find the modules a group needs rows for.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_SelectAll, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable myDT = new DataTable();
            try
            {
                myConnect.Open();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myDT != null) myDT.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }

        }



        /// <summary>
        /// Returns the rows of st_PhanQuyen_Module_SelectAll_Hidden filtered by the Hidden bit.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {

            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_PhanQuyen_Module_SelectAll_Hidden", myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable myDT = new DataTable();
            try
            {
                myConnect.Open();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (adapter != null) adapter.Dispose();
                if (myDT != null) myDT.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }


        /// <summary>
        /// Returns what st_PhanQuyen_Module_SelectByID gives for key_ID_Module. The connection
        /// opens before the parameter is added, which still works because the command only runs at
        /// Fill.
        /// </summary>
        public static DataTable getDataTable_My(int key_ID_Module)
        {

            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_SelectByID, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnect.Open();
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = key_ID_Module;
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);

                DataTable myDT = new DataTable();
                adapter.Fill(myDT);
                return myDT;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        // Hàm thực thi câu lệnh 1 lần, thành công trả về true
        public static bool doSQL(string sSQL)
        {

            // Runs the SQL text through st_processSQL without reading any result back. True means
            // only that no SqlException occurred, not that any row changed, and errors are
            // rethrown without a Log_DB entry.
            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnect);
            myCommand.CommandType = System.Data.CommandType.StoredProcedure;
            myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                myConnect.Open();
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }

        }
        // Hàm Insert
        public int doInsert()
        {

            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_Insert, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // All three values are sent, including ID_Module, so the key comes from the
                // caller. The return is 1 whenever ExecuteNonQuery completes, whatever the row
                // count.
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module; myCommand.Parameters.Add("@TenModule", SqlDbType.NVarChar).Value = TenModule; myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                myConnect.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }



        // Hàm Update
        public int doUpdate()
        {

            SqlConnection myConnect = new AccessDB().Conn;

            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_Update, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnect.Open();
                // @ID_Module_find selects the row and @ID_Module carries its key value, so one
                // call can also change the key. Hidden is not sent; that column is changed through
                // doUpdateHidden.
                myCommand.Parameters.Add("@ID_Module_find", SqlDbType.Int).Value = ID_Module_find;
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module; myCommand.Parameters.Add("@TenModule", SqlDbType.NVarChar).Value = TenModule;
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }

        // Hàm Update
        public static int doUpdate_KEY(string Key_ID_Module_Old, string Key_ID_Module_New)
        {
            SqlConnection myConnect = new AccessDB().Conn;
            // Plain-text UPDATE that moves a row from the old key to the new one using named
            // parameters rather than a procedure. Both string arguments feed Int parameters, so
            // they must hold integer text, and the return is 1 even when no row matched.
            string strSQL = "Update tbPhanQuyen_Module Set ID_Module=@ID_Module_New Where";
            strSQL += " ID_Module=@ID_Module_old";
            SqlCommand myCommand = new SqlCommand(strSQL, myConnect);
            myCommand.CommandType = CommandType.Text;
            try
            {
                myCommand.Parameters.Add("@ID_Module_New", SqlDbType.Int).Value = Key_ID_Module_New;
                myCommand.Parameters.Add("@ID_Module_old", SqlDbType.Int).Value = Key_ID_Module_Old;
                myConnect.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        // Hàm Update
        public int doUpdateHidden()
        {

            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_Update_Hidden, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // The @ID_Module parameter gets ID_Module_find, not ID_Module, so the find key
                // must be set; only the Hidden bit is sent with it.
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module_find; myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                myConnect.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                // The error is logged and reported as -1 instead of being thrown, so callers must
                // test the return value.
                return -1;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
        // Hàm Delete
        public int doDelete()
        {

            SqlConnection myConnect = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_PhanQuyen_Module_Delete, myConnect);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // As in doUpdateHidden, the row is found by ID_Module_find, and an SQL error is
                // logged and returns -1.
                myCommand.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module_find;
                myConnect.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new Log_DB().setLog(TABLE_NAME, e.Message);
                return -1;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnect != null) myConnect.Close();
            }
        }
    }
}
