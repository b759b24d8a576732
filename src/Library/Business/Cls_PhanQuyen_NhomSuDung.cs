/*
 * Reads and writes rows of table tbPhanQuyen_NhomSuDung, each holding an STT number, a NhomSuDung
 * key, a MoTa text and a Hidden flag. Static methods query by key, by the Hidden flag or by free
 * SQL text. Instance methods send the current property values to stored procedures for insert,
 * update, hide and delete. Each database call opens its own connection from AccessDB().Conn and
 * closes it in finally, so no connection is shared between calls. Update, hide and delete locate
 * the row by NhomSuDung_find, so set it before calling them. Many failures are written to Log_DB
 * under the table name and rethrown, but some methods return null, "" or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyLog;

namespace Library.Business
{
	/// <summary>
	/// An instance carries one row's values plus the key used to find an existing row; the instance
	/// methods read these properties when they run.
	/// </summary>
	public class Cls_PhanQuyen_NhomSuDung
	{
		/// <summary>
		/// Names of the stored procedures called through these constants; the count, Hidden-filter
		/// and getIDbySTT procedures are named inline in their methods instead.
		/// </summary>
		protected const string st_PhanQuyen_NhomSuDung_Insert = "st_PhanQuyen_NhomSuDung_Insert";
		protected const string st_PhanQuyen_NhomSuDung_Update = "st_PhanQuyen_NhomSuDung_Update";
		protected const string st_PhanQuyen_NhomSuDung_Update_Hidden = "st_PhanQuyen_NhomSuDung_Update_Hidden";
		protected const string st_PhanQuyen_NhomSuDung_Delete = "st_PhanQuyen_NhomSuDung_Delete";
		protected const string st_PhanQuyen_NhomSuDung_SelectAll = "st_PhanQuyen_NhomSuDung_SelectAll";
		protected const string st_PhanQuyen_NhomSuDung_SelectAll_Key = "st_PhanQuyen_NhomSuDung_SelectAll_Key";
		protected const string st_PhanQuyen_NhomSuDung_SelectByID = "st_PhanQuyen_NhomSuDung_SelectByID";
		protected const string st_PhanQuyen_NhomSuDung_SelectByID_Stand = "st_PhanQuyen_NhomSuDung_SelectByID_Stand";
		protected const string TABLE_NAME = "tbPhanQuyen_NhomSuDung";
		/// <summary>
		/// Column names of the table, usable as DataRow indexers on the tables returned here, each
		/// paired with a len_ value.
		/// </summary>
		public const string fn_STT = "STT";
		public const int len_STT = 4;
		public const string fn_NhomSuDung = "NhomSuDung";
		public const int len_NhomSuDung = 4;
		public const string fn_MoTa = "MoTa";
		public const int len_MoTa = 80;
		public const string fn_Hidden = "Hidden";
		public const int len_Hidden = 1;

		protected string sSQL;

		private int _sTT;

		/// <summary>
		/// Key of the existing row that doUpdate, doUpdateHidden and doDelete act on; it is kept
		/// apart from _nhomSuDung so doUpdate can move a row to a new key.
		/// </summary>
		private int _nhomSuDung_find;

		private int _nhomSuDung;

		private string _moTa;

		private bool _hidden;

		public int STT { get { return _sTT; } set { _sTT = value; } }

		public int NhomSuDung_find { get { return _nhomSuDung_find; } set { _nhomSuDung_find = value; } }

		public int NhomSuDung { get { return _nhomSuDung; } set { _nhomSuDung = value; } }

		public string MoTa { get { return _moTa; } set { _moTa = value; } }

		public bool Hidden { get { return _hidden; } set { _hidden = value; } }

		public Cls_PhanQuyen_NhomSuDung()
		{
		}

		/// <summary>
		/// Fills STT, NhomSuDung, MoTa and Hidden; NhomSuDung_find stays 0 until it is set.
		/// </summary>
		public Cls_PhanQuyen_NhomSuDung(int stt, int nhomsudung, string mota, bool hidden)
		{
			_sTT = stt;
			_nhomSuDung = nhomsudung;
			_moTa = mota;
			_hidden = hidden;
		}

		/// <summary>
		/// Returns the count from st_PhanQuyen_NhomSuDung_Count, filtered by the Hidden bit passed
		/// in; the scalar is cast straight to int.
		/// </summary>
		public static int countRows(bool Hidden)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_PhanQuyen_NhomSuDung_Count", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
			try {
				sqlConnection.Open();
				return (int)sqlCommand.ExecuteScalar();
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Uses the NhomSuDung property, not NhomSuDung_find, and returns true only when the
		/// procedure's count is exactly 1, so a count of 0 or of 2 both give false.
		/// </summary>
		public bool Exits_Key()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_PhanQuyen_NhomSuDung_Count_Key", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
				sqlConnection.Open();
				if((int)sqlCommand.ExecuteScalar() == 1 ) {
					return true;
				}
				return false;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Static form of the key check for a given key value, with the same exactly-one rule.
		/// </summary>
		public static bool Exits_Key(int key_NhomSuDung)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_PhanQuyen_NhomSuDung_Count_Key", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = key_NhomSuDung;
				sqlConnection.Open();
				if((int)sqlCommand.ExecuteScalar() == 1 ) {
					return true;
				}
				return false;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Top 0 yields no rows, but the adapter still fills the table's columns from the result
		/// schema, giving an empty table shaped like tbPhanQuyen_NhomSuDung.
		/// </summary>
		public static DataTable getDataTable_NULL()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("Select Top 0 * From tbPhanQuyen_NhomSuDung", sqlConnection);
			sqlCommand.CommandType = CommandType.Text;
			try {
				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
				DataTable dataTable = new DataTable();
				sqlConnection.Open();
				sqlDataAdapter.Fill(dataTable);
				return dataTable;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		public static DataTable getDataTable_My_Key()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_SelectAll_Key, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
				DataTable dataTable = new DataTable();
				sqlConnection.Open();
				sqlDataAdapter.Fill(dataTable);
				return dataTable;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// strWhere is appended right after the table name with no space or keyword, so it must
		/// begin with both. For example, " WHERE Hidden = 0" gives "SELECT * FROM
		/// tbPhanQuyen_NhomSuDung WHERE Hidden = 0". A SqlException, already logged by
		/// getDataTable_SQL_pro, becomes a null result.
		/// </summary>
		public static DataTable getDataTable_Time(string strWhere)
		{
            try
            {
                string sSQL = "SELECT * FROM " + TABLE_NAME + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
		}

		/// <summary>
		/// Adds the WHERE and Order By keywords itself, and a blank or whitespace-only argument
		/// drops its clause. For example, ("Hidden = 0", "STT") gives "SELECT * FROM
		/// tbPhanQuyen_NhomSuDung WHERE Hidden = 0 Order By STT", and ("", "") selects every row. A
		/// null argument throws from Trim and is not caught, since only a SqlException is turned
		/// into null.
		/// </summary>
		public static DataTable getDataTable_Where(string strWhere, string FieldSort)
		{
            try
            {
                string sSQL;
                if (FieldSort.Trim().Length == 0)
                    FieldSort = "";
                else
                    FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0)
                    strWhere = "";
                else
                    strWhere = " WHERE " + strWhere;
                sSQL = "SELECT * FROM " + TABLE_NAME + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
		}

		public static DataTable getDataTable_SQL_pro(string sSQL)
		{
            SqlConnection sqlConnection = new AccessDB().Conn;
            SqlCommand sqlCommand = new SqlCommand("st_processSQL", sqlConnection);
            sqlCommand.CommandType = CommandType.StoredProcedure;
            DataTable dataTable = new DataTable();
            try
            {
                sqlCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                sqlConnection.Open();
                sqlDataAdapter.Fill(dataTable);
                return dataTable;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (dataTable != null)
                    dataTable.Dispose();
                if (sqlCommand != null)
                    sqlCommand.Dispose();
                if (sqlConnection != null)
                    sqlConnection.Close();
            }
		}

		public static DataTable getDataTable_My()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_SelectAll, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
			DataTable dataTable = new DataTable();
			try {
				sqlConnection.Open();
				sqlDataAdapter.Fill(dataTable);
				return dataTable;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( dataTable != null )
					dataTable.Dispose();
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// The procedure receives the Hidden bit, so the rows returned depend on the flag passed
		/// in.
		/// </summary>
		public static DataTable getDataTable_Hidden(bool Hidden)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_PhanQuyen_NhomSuDung_SelectAll_Hidden", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
			DataTable dataTable = new DataTable();
			try {
				sqlConnection.Open();
				sqlDataAdapter.Fill(dataTable);
				return dataTable;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlDataAdapter != null )
					sqlDataAdapter.Dispose();
				if ( dataTable != null )
					dataTable.Dispose();
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Returns the rows for one key from SelectByID; BaoMat.CheckUser reads MoTa from the first
		/// row. The parameter is added after Open, which works because parameters are only read
		/// when Fill runs.
		/// </summary>
		public static DataTable getDataTable_My(int key_NhomSuDung)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_SelectByID, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlConnection.Open();
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = key_NhomSuDung;
				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
				DataTable dataTable = new DataTable();
				sqlDataAdapter.Fill(dataTable);
				return dataTable;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// MAX over an empty table is NULL, which ExecuteScalar returns as DBNull and ToString
		/// turns into "", so the method returns 0. With STT values 3 and 7 it returns 7.
		/// </summary>
		public static int getMaxSTT()
		{
			string cmdText = "SELECT Max(STT) FROM tbPhanQuyen_NhomSuDung";
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(cmdText, sqlConnection);
			try {
				sqlConnection.Open();
				sqlCommand.CommandType = CommandType.Text;
				string text = sqlCommand.ExecuteScalar().ToString();
				if ( text == "" ) {
					return 0;
				}
				return int.Parse(text);
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Returns the scalar as text, or "" when it is DBNull. Unlike most methods here, a
		/// SqlException is logged and turned into "" rather than rethrown, so a DBNull result and a
		/// failure look the same to callers.
		/// </summary>
		public static string getIdBySTT(int STT)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_PhanQuyen_NhomSuDung_getIDbySTT", sqlConnection);
			try {
				sqlConnection.Open();
				sqlCommand.CommandType = CommandType.StoredProcedure;
				sqlCommand.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
				string text = sqlCommand.ExecuteScalar().ToString();
				if ( text == "" ) {
					return "";
				}
				return text;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				return "";
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Runs SQL text through st_processSQL without reading any results and returns true on
		/// success; a SqlException is rethrown without being logged.
		/// </summary>
		public static bool doSQL(string sSQL)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand("st_processSQL", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
			try {
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
				return true;
			}
			catch ( SqlException ex ) {
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Sends all four properties and returns 1 once ExecuteNonQuery completes, whatever row
		/// count it reports; a SqlException is logged, then rethrown.
		/// </summary>
		public int doInsert()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_Insert, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlCommand.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
				sqlCommand.Parameters.Add("@MoTa", SqlDbType.NVarChar).Value = MoTa;
				sqlCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
				return 1;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Finds the row by NhomSuDung_find and sends STT, NhomSuDung and MoTa. Hidden is not sent,
		/// so changing it goes through doUpdateHidden.
		/// </summary>
		public int doUpdate()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_Update, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlConnection.Open();
				sqlCommand.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
				sqlCommand.Parameters.Add("@NhomSuDung_find", SqlDbType.Int).Value = NhomSuDung_find;
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
				sqlCommand.Parameters.Add("@MoTa", SqlDbType.NVarChar).Value = MoTa;
				sqlCommand.ExecuteNonQuery();
				return 1;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Moves a row from one key to another with a direct UPDATE. Both strings go into Int
		/// parameters, so they must hold integer text when the command runs.
		/// </summary>
		public static int doUpdate_KEY(string Key_NhomSuDung_Old, string Key_NhomSuDung_New)
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			string cmdText = "Update tbPhanQuyen_NhomSuDung Set NhomSuDung=@NhomSuDung_New Where NhomSuDung=@NhomSuDung_old";
			SqlCommand sqlCommand = new SqlCommand(cmdText, sqlConnection);
			sqlCommand.CommandType = CommandType.Text;
			try {
				sqlCommand.Parameters.Add("@NhomSuDung_New", SqlDbType.Int).Value = Key_NhomSuDung_New;
				sqlCommand.Parameters.Add("@NhomSuDung_old", SqlDbType.Int).Value = Key_NhomSuDung_Old;
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
				return 1;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				throw ex;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		public int doUpdateHidden()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_Update_Hidden, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung_find;
				sqlCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
				return 1;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				return -1;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}

		/// <summary>
		/// Deletes by NhomSuDung_find, returning 1 on success or -1 after logging a SqlException,
		/// the same way as doUpdateHidden.
		/// </summary>
		public int doDelete()
		{
			SqlConnection sqlConnection = new AccessDB().Conn;
			SqlCommand sqlCommand = new SqlCommand(st_PhanQuyen_NhomSuDung_Delete, sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			try {
				sqlCommand.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung_find;
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
				return 1;
			}
			catch ( SqlException ex ) {
				new Log_DB().setLog(TABLE_NAME, ex.Message);
				return -1;
			}
			finally {
				if ( sqlCommand != null )
					sqlCommand.Dispose();
				if ( sqlConnection != null )
					sqlConnection.Close();
			}
		}
	}
}
