/*
 * Reads and writes rows of table tbPhanQuyen_NhomSuDung_Module, each linking a NhomSuDung value to
 * an ID_Module with TruyCap and Hidden bit flags. An instance holds one row's values in
 * properties; its doInsert, doUpdate, doUpdateHidden and doDelete methods send those values to
 * stored procedures. Static methods run selects and counts, filtered by key, NhomSuDung,
 * ID_Module, Hidden or caller-built SQL text, and return a DataTable or an int. Every method opens
 * its own connection from AccessDB and closes it in finally, so no connection or transaction is
 * shared between calls. Most methods pass a SqlException's message to Log_DB with TABLE_NAME and
 * rethrow it, while several return null or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using MyLog;

namespace Library.Business
{
    public class Cls_PhanQuyen_NhomSuDung_Module
    {
        /// <summary>
        /// Names of stored procedures used as CommandText with CommandType.StoredProcedure. Several
        /// methods below name their procedures with inline string literals instead, so renaming a
        /// procedure means searching both places.
        /// </summary>
        protected const string st_PhanQuyen_NhomSuDung_Module_Insert = "st_PhanQuyen_NhomSuDung_Module_Insert";
        protected const string st_PhanQuyen_NhomSuDung_Module_Update = "st_PhanQuyen_NhomSuDung_Module_Update";
        protected const string st_PhanQuyen_NhomSuDung_Module_Update_Hidden = "st_PhanQuyen_NhomSuDung_Module_Update_Hidden";
        protected const string st_PhanQuyen_NhomSuDung_Module_Delete = "st_PhanQuyen_NhomSuDung_Module_Delete";
        protected const string st_PhanQuyen_NhomSuDung_Module_SelectAll = "st_PhanQuyen_NhomSuDung_Module_SelectAll";
        protected const string st_PhanQuyen_NhomSuDung_Module_SelectAll_Key = "st_PhanQuyen_NhomSuDung_Module_SelectAll_Key";
        protected const string st_PhanQuyen_NhomSuDung_Module_SelectByID = "st_PhanQuyen_NhomSuDung_Module_SelectByID";
        protected const string st_PhanQuyen_NhomSuDung_Module_SelectByID_Stand = "st_PhanQuyen_NhomSuDung_Module_SelectByID_Stand";

        /// <summary>
        /// Passed as the first argument to Log_DB.setLog in every catch block that logs. The text
        /// queries below spell the table name out literally, so they do not follow a change to this
        /// constant.
        /// </summary>
        protected const string TABLE_NAME = "tbPhanQuyen_NhomSuDung_Module";

        #region "Field name"
        // Data structure  
        // Name_Fied, Type, MaxLength, Precision, Scale, AllowDBNull, DefaultValue, IsPrimarykey, IsForeignkey, IsIdentity, Caption
        // ID, int, 4, 10, 0, False, ((0)), True, False, False, NULL
        public const string fn_ID = "ID";
        /// <summary>
        /// The len_ constants mirror the storage size in bytes from the schema comments: 4 for each
        /// int column and 1 for each bit column. The fn_ constants hold the column names as they
        /// appear in the DataTables these methods return.
        /// </summary>
        public const int len_ID = 4;
        // NhomSuDung, int, 4, 10, 0, False, ((0)), False, False, False, NULL
        public const string fn_NhomSuDung = "NhomSuDung";
        public const int len_NhomSuDung = 4;
        // ID_Module, int, 4, 10, 0, False, ((0)), False, False, False, NULL
        public const string fn_ID_Module = "ID_Module";
        public const int len_ID_Module = 4;
        // TruyCap, bit, 1, 1, 0, False, ((0)), False, False, False, NULL
        public const string fn_TruyCap = "TruyCap";
        public const int len_TruyCap = 1;
        // Hidden, bit, 1, 1, 0, False, ((0)), False, False, False, NULL
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        #endregion

        #region "Khai bao bien dong"
        protected string sSQL;
        /// <summary>
        /// Key used to find the row in doUpdate, doUpdateHidden and doDelete. It is kept apart from
        /// _iD, which only the instance Exits_Key reads, so setting ID alone does not choose which
        /// row those three methods change.
        /// </summary>
        private int _iD_find;
        private int _iD;
        private int _nhomSuDung;
        private int _iD_Module;
        private bool _truyCap;
        private bool _hidden;

        public int ID_find
        {
            get { return _iD_find; }
            set { _iD_find = value; }
        }

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        public int NhomSuDung
        {
            get { return _nhomSuDung; }
            set { _nhomSuDung = value; }
        }

        public int ID_Module
        {
            get { return _iD_Module; }
            set { _iD_Module = value; }
        }

        public bool TruyCap
        {
            get { return _truyCap; }
            set { _truyCap = value; }
        }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion

        #region "Hàm thiết lập"
        public Cls_PhanQuyen_NhomSuDung_Module()
        {
        }
        /// <summary>
        /// Fills the four data values that doInsert sends. ID and ID_find stay at 0, so set ID_find
        /// afterwards before calling doUpdate, doUpdateHidden or doDelete on this object.
        /// </summary>
        public Cls_PhanQuyen_NhomSuDung_Module(int nhomsudung,int id_module,bool truycap,bool hidden)
        {
            _nhomSuDung = nhomsudung;
            _iD_Module = id_module;
            _truyCap = truycap;
            _hidden = hidden;
        }
        #endregion

        #region "Hàm"
        public static int countRows(bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_Count", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                // Open sits inside try, so a failure to connect is logged and rethrown like a
                // query error. The finally block disposes the command and closes the connection
                // whether or not an exception was thrown.
                cnnObj.Open();
                return (int)cmdObj.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        public Boolean Exits_Key()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_Count_Key", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;

            try
            {
                cmdObj.Parameters.Add("@ID", SqlDbType.Int).Value = ID;

                cnnObj.Open();
                if ((int)cmdObj.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }
        /// <summary>
        /// Works like the instance Exits_Key but takes the key as an argument, so no object needs
        /// to be built first. Returns true only for a count of exactly 1.
        /// </summary>
        public static Boolean Exits_Key(int key_ID)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_Count_Key", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;

            try
            {
                cmdObj.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;

                cnnObj.Open();
                if ((int)cmdObj.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Runs MAX(ID) as a text query over the whole table. On an empty table MAX gives NULL,
        /// which arrives as DBNull.Value and is mapped to 0. For example, with IDs 3, 7 and 12 the
        /// result is 12.
        /// </summary>
        public static int getMaxIdAuto()
        {
            //Chu y: ID là trường int
            SqlConnection cnnObj = new AccessDB().Conn;
            String sSQL = "SELECT MAX(ID) FROM tbPhanQuyen_NhomSuDung_Module";
            SqlCommand cmdObj = new SqlCommand(sSQL, cnnObj);
            cmdObj.CommandType = CommandType.Text;
            try
            {
                cnnObj.Open();
                object maxID = cmdObj.ExecuteScalar();
                return maxID == DBNull.Value ? 0 : (int)maxID;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// TOP 0 returns no rows, but Fill still builds the columns from the result schema. The
        /// caller gets an empty DataTable with this table's column layout.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("Select Top 0 * From tbPhanQuyen_NhomSuDung_Module", cnnObj);
            cmdObj.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                cnnObj.Open();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Fills a DataTable from the SelectAll_Key procedure, which takes no parameters. Any
        /// SqlException is logged and rethrown.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_SelectAll_Key, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;

            try
            {
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                cnnObj.Open();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// strWhere is appended straight after the table name with no separator, so the caller must
        /// supply the leading space and keyword, e.g. " WHERE Hidden = 0". On SqlException it
        /// returns null; getDataTable_SQL_pro has already logged the statement and message.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sSQL = "SELECT * FROM tbPhanQuyen_NhomSuDung_Module" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds the keywords itself. A blank or all-space argument drops that clause. For example,
        /// strWhere "NhomSuDung = 2" and FieldSort "ID_Module" give "SELECT * FROM
        /// tbPhanQuyen_NhomSuDung_Module WHERE NhomSuDung = 2 Order By ID_Module". A null argument
        /// throws NullReferenceException at Trim, and that exception is not caught here.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {

     
            try
            {
                string sSQL;
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;
                //====================================
                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;
           
                sSQL = "SELECT * FROM tbPhanQuyen_NhomSuDung_Module" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        public static DataTable getDataTable_SQL_pro(String sSQL)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_processSQL", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            DataTable dtbObj = new DataTable();
            try
            {
                cmdObj.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);

                cnnObj.Open();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (dtbObj != null)
                    dtbObj.Dispose();
                if(cmdObj!=null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Fills a DataTable from the SelectAll procedure with no filter or parameters. Any
        /// SqlException is logged and rethrown.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_SelectAll, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
            DataTable dtbObj = new DataTable();
            try
            {
                cnnObj.Open();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dtbObj != null)
                    dtbObj.Dispose();
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Passes the Hidden flag as a bit parameter to the SelectAll_Hidden procedure. The caller
        /// chooses which flag value the procedure filters on.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectAll_Hidden", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
            DataTable dtbObj = new DataTable();
            try
            {
                cnnObj.Open();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (daObj != null)
                    daObj.Dispose();
                if (dtbObj != null)
                    dtbObj.Dispose();
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        public static DataTable getDataTable_My(int key_ID)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_SelectByID, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cnnObj.Open();

                cmdObj.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;

                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Looks up rows by the pair of NhomSuDung and ID_Module values. Unlike most methods here,
        /// it logs a SqlException and returns null instead of rethrowing, so callers must check for
        /// null before using the table.
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung_ID_Module(int NhomSuDung, int ID_Module)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectBy_NhomSuDung_ID_Module", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
            try
            {
                cnnObj.Open();
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return null;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Counts the rows for one NhomSuDung and ID_Module pair. The scalar is cast to int as in
        /// countRows, so a procedure that returns no row makes the cast throw, and that error is
        /// not caught.
        /// </summary>
        public static int count_With_NhomSuDung_ID_Module(int NhomSuDung, int ID_Module)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_CountBy_NhomSuDung_ID_Module", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
            try
            {
                cnnObj.Open();
                return (int)cmdObj.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// This overload also filters on the Hidden bit and rethrows a SqlException. The
        /// one-argument overload below calls a different _All procedure and returns null on a
        /// SqlException, so the two overloads handle errors differently.
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung,bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectByNhomSuDung", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cnnObj.Open();
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }



        /// <summary>
        /// Calls the _All procedure with no Hidden parameter. On a SqlException it logs the message
        /// and returns null.
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectByNhomSuDung_All", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            try
            {
                cnnObj.Open();
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return null;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        public static int countByNhomSuDung(int NhomSuDung, bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_CountByNhomSuDung", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.NVarChar).Value = NhomSuDung;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cnnObj.Open();
                return (int)cmdObj.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Selects rows for one ID_Module, filtered by the Hidden bit. Any SqlException is logged
        /// and rethrown.
        /// </summary>
        public static DataTable getDataTable_With_ID_Module(int ID_Module, bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectByID_Module", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cnnObj.Open();
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }



        /// <summary>
        /// Unfiltered counterpart that calls the _All procedure. Like
        /// getDataTable_With_NhomSuDung(int), it returns null after logging a SqlException.
        /// </summary>
        public static DataTable getDataTable_With_ID_Module(int ID_Module)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_SelectByID_Module_All", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
            try
            {
                cnnObj.Open();
                SqlDataAdapter daObj = new SqlDataAdapter(cmdObj);
                DataTable dtbObj = new DataTable();
                daObj.Fill(dtbObj);

                return dtbObj;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return null;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Like countByNhomSuDung, it sends the int ID_Module through an NVarChar parameter, so the
        /// value arrives as its text form. The scalar is cast straight to int.
        /// </summary>
        public static int countByID_Module(int ID_Module, bool Hidden)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Module_CountByID_Module", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@ID_Module", SqlDbType.NVarChar).Value = ID_Module;
            cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cnnObj.Open();
                return (int)cmdObj.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Runs any statement text through st_processSQL with ExecuteNonQuery and returns true once
        /// it completes. A SqlException is rethrown without being passed to Log_DB, unlike the
        /// other methods.
        /// </summary>
        public static Boolean doSQL(string sSQL)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_processSQL", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

            try
            {
                cnnObj.Open();
                cmdObj.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Sends only NhomSuDung, ID_Module, TruyCap and Hidden; neither ID nor ID_find is passed.
        /// Returns 1 whenever ExecuteNonQuery completes, without looking at how many rows it
        /// affected.
        /// </summary>
        public int doInsert()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_Insert, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
                cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
                cmdObj.Parameters.Add("@TruyCap", SqlDbType.Bit).Value = TruyCap;
                cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                cnnObj.Open();
                cmdObj.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Finds the row by ID_find and sends NhomSuDung, ID_Module and TruyCap. Hidden is not
        /// sent, so changing it needs doUpdateHidden. Returns 1 even when no row matches ID_find.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_Update, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cnnObj.Open();
                cmdObj.Parameters.Add("@ID_find", SqlDbType.Int).Value = ID_find;
                cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
                cmdObj.Parameters.Add("@ID_Module", SqlDbType.Int).Value = ID_Module;
                cmdObj.Parameters.Add("@TruyCap", SqlDbType.Bit).Value = TruyCap;
                cmdObj.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Changes a row's key from the old value to the new one with a parameterised text command.
        /// The string arguments go into Int parameters, so they must be numeric text, e.g. "7".
        /// Returns 1 once the command completes.
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Old, string Key_ID_New)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            string sSQL = "Update tbPhanQuyen_NhomSuDung_Module Set ID=@ID_New Where ID=@ID_old";
            SqlCommand cmdObj = new SqlCommand(sSQL, cnnObj);
            cmdObj.CommandType = CommandType.Text;
            try
            {
                cmdObj.Parameters.Add("@ID_New", SqlDbType.Int).Value = Key_ID_New;
                cmdObj.Parameters.Add("@ID_old", SqlDbType.Int).Value = Key_ID_Old;
                cnnObj.Open();
                cmdObj.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        public int doUpdateHidden()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_Update_Hidden, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;

            try
            {
                cmdObj.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                cmdObj.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                cnnObj.Open();
                cmdObj.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Deletes the row whose ID equals ID_find. Returns 1 once ExecuteNonQuery completes, even
        /// if no row matched, and -1 after logging a SqlException.
        /// </summary>
        public int doDelete()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Module_Delete, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cmdObj.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                cnnObj.Open();
                cmdObj.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }
        #endregion  
        }
}
