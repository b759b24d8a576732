/*
 * Reads and writes the permission rows that say whether a user group may open a form and whether
 * it may change that form's data. Each method builds a new connection from AccessDB, calls one
 * stored procedure, and closes the connection in finally. The static readers are given a form ID
 * and/or a group number. The instance methods read the property values set on the object
 * beforehand, so a caller fills the properties first and then calls insert, update or delete.
 * Every SqlException is logged to Log_DB under TABLE_NAME. After that, the table readers return
 * null, delete returns -1, and count, insert and update rethrow.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using MyLog;

namespace Library.Business
{
    /// <summary>
    /// Quyền của nhóm sử dụng trên từng chức năng (form)
    /// </summary>
    public class Cls_PhanQuyen_NhomSuDung_Form
    {
        /// <summary>
        /// Names of the stored procedures that doInsert, doUpdate and doDelete run; the read
        /// methods name their procedures inline.
        /// </summary>
        protected const string st_PhanQuyen_NhomSuDung_Form_Insert = "st_PhanQuyen_NhomSuDung_Form_Insert";
        protected const string st_PhanQuyen_NhomSuDung_Form_Update = "st_PhanQuyen_NhomSuDung_Form_Update";
        protected const string st_PhanQuyen_NhomSuDung_Form_Delete = "st_PhanQuyen_NhomSuDung_Form_Delete";

        /// <summary>
        /// Only used as the tag written with each logged SqlException message.
        /// </summary>
        protected const string TABLE_NAME = "tbPhanQuyen_NhomSuDung_Form";

        #region "Field name"
        // Bảng gồm: ID int (khóa), NhomSuDung int, ID_Form nvarchar(60), TruyCap bit, ThayDoiDuLieu bit, Hidden bit
        public const string fn_NhomSuDung = "NhomSuDung";
        public const string fn_ID_Form = "ID_Form";
        public const string fn_TruyCap = "TruyCap";
        public const string fn_ThayDoiDuLieu = "ThayDoiDuLieu";
        #endregion

        #region "Khai bao bien dong"
        private int _iD_find;
        private int _iD;
        private int _nhomSuDung;
        private string _iD_Form;
        private bool _truyCap;
        private bool _thayDoiDuLieu;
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

        public string ID_Form
        {
            get { return _iD_Form; }
            set { _iD_Form = value; }
        }

        public bool TruyCap
        {
            get { return _truyCap; }
            set { _truyCap = value; }
        }

        public bool ThayDoiDuLieu
        {
            get { return _thayDoiDuLieu; }
            set { _thayDoiDuLieu = value; }
        }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion

        #region "Hàm"
        /// <summary>
        /// Gives the rows the procedure selects for one form and one group, or an empty table when
        /// none match. It returns null instead of throwing when a SqlException was logged, so
        /// callers have to test for null before reading Rows.
        /// </summary>
        public static DataTable getDataTable_With_ID_Form_NhomSuDung(string ID_Form, int NhomSuDung)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Form_SelectBy_ID_Form_NhomSuDung", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            try
            {
                cnnObj.Open();
                // The connection is already open, so Fill leaves it open and the finally block is
                // what closes it.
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
                // Runs after the filled table has been taken as the return value, and also on the
                // null path, so the connection is closed on every exit.
                if (cmdObj != null)
                    cmdObj.Dispose();
                if (cnnObj != null)
                    cnnObj.Close();
            }
        }

        /// <summary>
        /// Casts the first column of the first row to int. An empty result gives null and a DBNull
        /// or non-int value such as bigint cannot be unboxed, so the cast throws; that exception is
        /// not a SqlException and is neither caught nor logged. A SqlException is logged and
        /// rethrown.
        /// </summary>
        public static int count_With_ID_Form_NhomSuDung(string ID_Form, int NhomSuDung)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Form_CountBy_ID_Form_NhomSuDung", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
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
        /// Quyền của nhóm trên từng form, kèm diễn giải form và tên module của form
        /// </summary>
        public static DataTable GetDataTable_With_NhomSuDung_HAS_TENHOM_FROM(int NhomSuDung)
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand("st_PhanQuyen_NhomSuDung_Form_SelectByNhomSuDung_HAS_TENHOM_FROM", cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            try
            {
                // Like the other table reader, this yields null rather than an exception after
                // logging a SqlException.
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
        /// Sends the group, the form ID and the three flags from the properties; no key is passed.
        /// It returns 1 once the call completes, whatever rows were touched, and a SqlException is
        /// logged and rethrown.
        /// </summary>
        public int doInsert()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Form_Insert, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
                cmdObj.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
                cmdObj.Parameters.Add("@TruyCap", SqlDbType.Bit).Value = TruyCap;
                cmdObj.Parameters.Add("@ThayDoiDuLieu", SqlDbType.Bit).Value = ThayDoiDuLieu;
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
        /// Finds the row by ID_find and writes the group, the form ID and both access flags. It
        /// returns 1 even when no row had that key, because the count from ExecuteNonQuery is
        /// discarded.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Form_Update, cnnObj);
            cmdObj.CommandType = CommandType.StoredProcedure;
            try
            {
                cnnObj.Open();
                cmdObj.Parameters.Add("@ID_find", SqlDbType.Int).Value = ID_find;
                cmdObj.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
                cmdObj.Parameters.Add("@ID_Form", SqlDbType.NVarChar).Value = ID_Form;
                cmdObj.Parameters.Add("@TruyCap", SqlDbType.Bit).Value = TruyCap;
                cmdObj.Parameters.Add("@ThayDoiDuLieu", SqlDbType.Bit).Value = ThayDoiDuLieu;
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

        public int doDelete()
        {
            SqlConnection cnnObj = new AccessDB().Conn;
            SqlCommand cmdObj = new SqlCommand(st_PhanQuyen_NhomSuDung_Form_Delete, cnnObj);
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
