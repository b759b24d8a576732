/*
 * Applies the pending changes of a DataTable of NhomSuDung rows through Cls_PhanQuyen_NhomSuDung
 * objects. doSAVE picks insert, update or delete from each row state, and doCHECK rejects added
 * rows whose NhomSuDung number already exists.
 */
using System;
using Library.Business;
using System.Data;
namespace Library.Controller
{
    /// <summary>
    /// Thông tin nhóm người sử dụng trong phần mềm
    /// </summary>
    public class Controller_PhanQuyen_NhomSuDung : Cls_PhanQuyen_NhomSuDung
    {
        public const string str_NameTable_Description = "Nhóm sử dụng";
        public const string str_Key_Description = "NhomSuDung";
        /// <summary>
        /// NhomSuDung is read by its literal column name and converted to int, while STT and MoTa
        /// use the base class's column-name constants.
        /// </summary>
        private static void setPhanQuyen_NhomSuDung(ref Cls_PhanQuyen_NhomSuDung PhanQuyen_NhomSuDung, DataRow dr)
        {
            PhanQuyen_NhomSuDung.STT = Convert.ToInt32(dr[fn_STT]);
            PhanQuyen_NhomSuDung.NhomSuDung = Convert.ToInt32(dr["NhomSuDung"]);
            PhanQuyen_NhomSuDung.MoTa = dr[fn_MoTa].ToString();
        }
        public static bool doSAVE(DataTable dtData)
        {
            try
            {
                // GetChanges returns null when nothing changed, and false is returned without any
                // database call.
                if (dtData.GetChanges() == null) return false;
                foreach (DataRow dr in dtData.GetChanges().Rows)
                {
                    Cls_PhanQuyen_NhomSuDung PhanQuyen_NhomSuDung = new Cls_PhanQuyen_NhomSuDung();
                    switch (dr.RowState)
                    {
                        case DataRowState.Modified:
                            setPhanQuyen_NhomSuDung(ref PhanQuyen_NhomSuDung, dr);
                            // The original number goes into NhomSuDung_find while NhomSuDung holds
                            // the edited value, before doUpdate runs.
                            PhanQuyen_NhomSuDung.NhomSuDung_find = Convert.ToInt32(dr["NhomSuDung", DataRowVersion.Original]);
                            PhanQuyen_NhomSuDung.doUpdate();
                            break;
                        case DataRowState.Added:
                            setPhanQuyen_NhomSuDung(ref PhanQuyen_NhomSuDung, dr);
                            PhanQuyen_NhomSuDung.doInsert();
                            break;
                        case DataRowState.Deleted:
                            // A deleted row's values are readable only through the Original
                            // version.
                            PhanQuyen_NhomSuDung.NhomSuDung_find = Convert.ToInt32(dr["NhomSuDung", DataRowVersion.Original]);
                            PhanQuyen_NhomSuDung.doDelete();
                            break;
                    }
                }
                return true;
            }
            catch
            {
                // Any exception is replaced by one generic message; rows already handled stay
                // written.
                throw new Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
            }
        }

        public static void doCHECK(DataTable dtData)
        {
            if (dtData.GetChanges() == null) return;
            DataRowCollection rows = dtData.GetChanges().Rows;
            foreach (DataRow dr in rows)
            {
                // Deleted rows are skipped because their current values cannot be read; only added
                // rows are checked.
                if (dr.RowState == DataRowState.Deleted) continue;
                string vl = dr["NhomSuDung"].ToString();
                if (dr.RowState == DataRowState.Added)
                {
                    // The value is parsed back to int for the check, so a non-numeric value throws
                    // FormatException; an existing key throws with the message built by
                    // Controller_Common.ThongBaoNhapBiTrung.
                    if (Cls_PhanQuyen_NhomSuDung.Exits_Key(int.Parse(vl))) throw new Exception(Controller_Common.ThongBaoNhapBiTrung("NhomSuDung", vl));
                }
            }
        }
    }
}
