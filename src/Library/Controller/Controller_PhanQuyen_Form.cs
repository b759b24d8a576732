/*
 * Applies the pending changes of a DataTable of tbPhanQuyen_Form rows to the database through
 * Cls_PhanQuyen_Form objects. doSAVE builds a fresh object for each changed row and chooses
 * insert, update or delete from the row state; it does not check keys itself, and doCHECK rejects
 * added rows whose ID_Form already exists.
 */
using System;
using Library.Business;
using System.Data;
namespace Library.Controller
{
    /// <summary>
    /// Thông tin chứ năng (form) sử dụng trong ứng dụng
    /// </summary>
    public class Controller_PhanQuyen_Form : Cls_PhanQuyen_Form
    {
        public const string str_NameTable_Description = "PhanQuyen_Form";
        public const string str_Key_Description = "ID_Form";
        /// <summary>
        /// Copies the row's current values except Hidden, so an added row is inserted with the bool
        /// default false.
        /// </summary>
        private static void setPhanQuyen_Form(ref Cls_PhanQuyen_Form PhanQuyen_Form, DataRow dr)
        {
            PhanQuyen_Form.ViTriRec = Convert.ToInt32(dr[fn_ViTriRec]);
            PhanQuyen_Form.ID_Form = dr[fn_ID_Form].ToString();
            PhanQuyen_Form.ID_Module = Convert.ToInt32(dr[fn_ID_Module]);
            PhanQuyen_Form.DienGiai = dr[fn_DienGiai].ToString();
        }
        public static bool doSAVE(DataTable dtData)
        {
            try
            {
                // GetChanges returns null when nothing changed; the method then returns false
                // without touching the database.
                if (dtData.GetChanges() == null) return false;
                foreach (DataRow dr in dtData.GetChanges().Rows)
                {
                    Cls_PhanQuyen_Form PhanQuyen_Form = new Cls_PhanQuyen_Form();
                    switch (dr.RowState)
                    {
                        case DataRowState.Modified:
                            setPhanQuyen_Form(ref PhanQuyen_Form, dr);
                            // The original ID_Form locates the stored row even if the key was
                            // edited; doUpdateList runs first with that key, then doUpdate writes
                            // the other fields and the new key.
                            PhanQuyen_Form.ID_Form_find = dr[fn_ID_Form, DataRowVersion.Original].ToString();
                            PhanQuyen_Form.doUpdateList();
                            PhanQuyen_Form.doUpdate();
                            break;
                        case DataRowState.Added:
                            setPhanQuyen_Form(ref PhanQuyen_Form, dr);
                            PhanQuyen_Form.doInsert();
                            break;
                        case DataRowState.Deleted:
                            // A deleted row's values can be read only through the Original
                            // version.
                            PhanQuyen_Form.ID_Form_find = dr[fn_ID_Form, DataRowVersion.Original].ToString();
                            PhanQuyen_Form.doDelete();
                            break;
                    }
                }
                return true;
            }
            catch
            {
                // Any exception is replaced by one generic message; rows handled before the
                // failure are already written.
                throw new Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
            }
        }

        public static void doCHECK(DataTable dtData)
        {
            if (dtData.GetChanges() == null) return;
            DataRowCollection rows = dtData.GetChanges().Rows;
            foreach (DataRow dr in rows)
            {
                // Only added rows are checked for an existing key; deleted rows are skipped since
                // their current values cannot be read.
                if (dr.RowState == DataRowState.Deleted) continue;
                string vl = dr[fn_ID_Form].ToString();
                if (dr.RowState == DataRowState.Added)
                {
                    if (Cls_PhanQuyen_Form.Exits_Key(vl)) throw new Exception(Controller_Common.ThongBaoNhapBiTrung(fn_ID_Form, vl));
                }
            }
        }
    }
}
