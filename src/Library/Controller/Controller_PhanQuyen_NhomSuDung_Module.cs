/*
 * Prepares and saves the per-group module rights rows handled by the base
 * Cls_PhanQuyen_NhomSuDung_Module class, following the same steps as the form controller.
 * TaoDuLieuChoCapNhatDuLieu adds a default row for each module in tbPhanQuyen_Module that the
 * group lacks, then returns the group's rows. doSAVE writes the edited DataTable back one changed
 * row at a time.
 */
using System;
using System.Data;
using Library.Business;

namespace Library.Controller
{
    public class Controller_PhanQuyen_NhomSuDung_Module:Cls_PhanQuyen_NhomSuDung_Module
    {
        public const string str_NameTable_Description = "Phân quyền sử dụng chức năng";
        public const string str_Key_Description = "ID";			
		
        /// <summary>
        /// Copies ID, group, module ID and the access flag from a grid row; the caller sets
        /// ID_find, and only for updates.
        /// </summary>
        private static void setPhanQuyen_NhomSuDung_Module(ref Cls_PhanQuyen_NhomSuDung_Module PhanQuyen_NhomSuDung_Module, DataRow dr)
        {
            PhanQuyen_NhomSuDung_Module.ID = Convert.ToInt32(dr["ID"]);
            PhanQuyen_NhomSuDung_Module.NhomSuDung = Convert.ToInt32(dr[fn_NhomSuDung]);
            PhanQuyen_NhomSuDung_Module.ID_Module = Convert.ToInt32(dr[fn_ID_Module]);
            PhanQuyen_NhomSuDung_Module.TruyCap = Convert.ToBoolean(dr[fn_TruyCap]);
        }
        public static bool doSAVE(DataTable dtData)
        {
            try
            {

                // Same rules as the form version: false when nothing changed, the Original ID for
                // deleted rows, no transaction and no AcceptChanges here.
                if (dtData.GetChanges() == null) return false;
                foreach (DataRow dr in dtData.GetChanges().Rows)
                {
                    Cls_PhanQuyen_NhomSuDung_Module pq_nhsd = new Cls_PhanQuyen_NhomSuDung_Module();

                    switch (dr.RowState)
                    {
                        case DataRowState.Modified:
                            setPhanQuyen_NhomSuDung_Module(ref pq_nhsd, dr);
                            pq_nhsd.ID_find = Convert.ToInt32(dr["ID"]);
                            pq_nhsd.doUpdate();
                            break;
                        case DataRowState.Added:
                            setPhanQuyen_NhomSuDung_Module(ref pq_nhsd, dr);
                            pq_nhsd.doInsert();
                            break;
                        case DataRowState.Deleted:
                            pq_nhsd.ID_find = Convert.ToInt32(dr["ID", DataRowVersion.Original]);
                            pq_nhsd.doDelete();
                            break;
                    }
                }
                return true;
            }
            catch
            {
                // Any failure is replaced by this fixed message and the original exception is
                // dropped.
                throw new Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
            }
        }
        public static void doCHECK(DataTable dtData)
        {
            if (dtData.GetChanges() == null) return;
            DataRowCollection drc;
            string strvalue;
            drc = dtData.GetChanges().Rows;
            foreach (DataRow dr in drc)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                strvalue = dr["ID"].ToString();
                if (dr.RowState == DataRowState.Added) { }
            }

        }

        public static DataTable TaoDuLieuChoCapNhatDuLieu(int nhomSuDung)
        {
            try
            {
                // Each module row from Cls_PhanQuyen_Module.getDataTable_My is checked with
                // count_With_NhomSuDung_ID_Module. A count of 0 inserts the pair with TruyCap
                // false, so a new module starts out denied for a group the first time that group
                // is prepared. The table returned at the end is the same kind
                // QuyenTruyCap.GetRightModule reads.
                DataTable mTable = Cls_PhanQuyen_Module.getDataTable_My();
                Int32 ID_Module, count;                
                foreach (DataRow dr in mTable.Rows)
                {
                    // fn_ID_Module resolves to the inherited base constant and must name the key
                    // column of the module table read above.
                    ID_Module = Convert.ToInt32(dr[fn_ID_Module]);                    
                    count = Cls_PhanQuyen_NhomSuDung_Module.count_With_NhomSuDung_ID_Module(nhomSuDung, ID_Module);
                    if (count == 0)
                    {
                        Cls_PhanQuyen_NhomSuDung_Module pq_nhomsd = new Cls_PhanQuyen_NhomSuDung_Module();
                        pq_nhomsd.NhomSuDung = nhomSuDung;
                        pq_nhomsd.ID_Module = ID_Module;
                        pq_nhomsd.TruyCap = false;
                        pq_nhomsd.doInsert();
                    }                    
                }                
                return Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_NhomSuDung(nhomSuDung);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
