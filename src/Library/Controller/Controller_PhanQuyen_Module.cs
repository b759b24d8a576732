/*
 * Writes a table's pending edits to module records and pre-checks them. doSAVE walks the changed
 * rows and, for each one, fills a new Cls_PhanQuyen_Module and calls doUpdate, doInsert or
 * doDelete according to its row state. Deleted and edited rows are found by their original
 * ID_Module value. doCHECK walks the same set of changes and skips deleted rows.
 */
using System;
using Library;
using Library.Business;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;

namespace Library.Controller
{
    public class Controller_PhanQuyen_Module : Cls_PhanQuyen_Module
    {
        #region Constructor


        #endregion
        #region Description
        public const string str_NameTable_Description = "";
        public const string str_Key_Description = "ID_Module";
        #endregion

        /// <summary>
        /// Reads the current row version, so it is only called for added and modified rows. Deleted
        /// rows have no current version to read.
        /// </summary>
        private static void setPhanQuyen_Module(ref Cls_PhanQuyen_Module PhanQuyen_Module, DataRow dr)
        {
            PhanQuyen_Module.ID_Module = Convert.ToInt32(dr["ID_Module"]);
            PhanQuyen_Module.TenModule = dr[Cls_PhanQuyen_Module.fn_TenModule].ToString();
        }

        #region 1.Lưu table
        /// <summary>
        /// Lưu danh sách table
        /// </summary>
        /// <param name="dtData">table chứa dữ liệu</param>
        static public bool doSAVE(DataTable dtData)
        {
            try
            {
                Cls_PhanQuyen_Module myPhanQuyen_Module;
                // With no pending changes nothing is written and the result is false. Otherwise it
                // is true.
                if (dtData.GetChanges() == null) return false;
                // GetChanges returns a copy that holds only the changed rows. The row states of
                // dtData itself are left untouched here.
                foreach (DataRow dr in dtData.GetChanges().Rows)
                {
                    // A fresh object per row keeps values from one row out of the next.
                    myPhanQuyen_Module = new Cls_PhanQuyen_Module();
                    switch (dr.RowState)
                    {
                        //regionUPDATE
                        case DataRowState.Modified:
                            setPhanQuyen_Module(ref myPhanQuyen_Module, dr);
                            // The original key targets the stored record even when the ID was
                            // edited. For example, a row changed from 5 to 7 updates record 5.
                            myPhanQuyen_Module.ID_Module_find = Convert.ToInt32(dr["ID_Module", DataRowVersion.Original]);
                            //Cập nhật
                            myPhanQuyen_Module.doUpdate();
                            break;//endregion

                        //regionINSERT
                        case DataRowState.Added:
                            setPhanQuyen_Module(ref myPhanQuyen_Module, dr);
                            myPhanQuyen_Module.doInsert();
                            break;//endregion

                        //regionDELETE
                        case DataRowState.Deleted:
                            // A deleted row can only be read through its Original version.
                            myPhanQuyen_Module.ID_Module_find = Convert.ToInt32(dr["ID_Module", DataRowVersion.Original]);
                            myPhanQuyen_Module.doDelete();
                            break;//endregion
                    }
                }
                return true;
            }/*try*/
            catch
            {
                // Any failure becomes this one fixed message. Rows saved before the failure are
                // not undone here.
                throw new Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
            }
        }
        #endregion

        #region 2.Kiểm tra lại table

        /// <summary>
        /// Kiểm tra dữ liệu trước khi lưu 
        /// </summary>
        /// <param name="dtData">Table chứa dữ liệu</param>
        static public void doCHECK(DataTable dtData)
        {
            if (dtData.GetChanges() == null) return;
            DataRowCollection lstDataRow = dtData.GetChanges().Rows;
            // Reads the changed-row copy, the same set that doSAVE processes.
            foreach (DataRow dr in lstDataRow)
            {
                //Bỏ qua những dòng xóa
                if (dr.RowState == DataRowState.Deleted) continue;
                string _ID_Module = dr["ID_Module"].ToString();
                //Kiểm tra với dòng thêm mới, chỉ kiểm tra những dòng này
                if (dr.RowState == DataRowState.Added)
                {
                }
            }
        }
        #endregion
    }
}
