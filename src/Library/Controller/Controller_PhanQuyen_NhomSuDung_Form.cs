/*
 * Prepares and saves the per-group form permission rows that the base
 * Cls_PhanQuyen_NhomSuDung_Form class reads and writes. TaoDuLieuChoCapNhatDuLieu first inserts a
 * default row for every form the group lacks, then returns the group's full list. A caller edits
 * that list in a DataTable and passes it back to doSAVE, which turns each added, modified or
 * deleted row into an insert, update or delete through a fresh business object.
 */
using System;
using System.Data;
using Library.Business;

namespace Library.Controller
{
    public class Controller_PhanQuyen_NhomSuDung_Form:Cls_PhanQuyen_NhomSuDung_Form
    {
        public const string str_NameTable_Description = "PhanQuyen_NhomSuDung_Form";
        public const string str_Key_Description = "ID";

        /// <summary>
        /// Takes each form in Cls_PhanQuyen_Form's table; a count of 0 for that form and group
        /// inserts a row with access, change and hidden all false, so the returned table has a row
        /// for every form. For example, with forms A and B and only A stored for group 2, one row
        /// for B is inserted before the read.
        /// </summary>
        public static DataTable TaoDuLieuChoCapNhatDuLieu(int nhomSuDung)
        {
            try
            {
                DataTable mTable = Cls_PhanQuyen_Form.getDataTable_My();
                int count;
                string strIDForm;
                foreach (DataRow dr in mTable.Rows)
                {
                    strIDForm = dr[fn_ID_Form].ToString();
                    count = Cls_PhanQuyen_NhomSuDung_Form.count_With_ID_Form_NhomSuDung(strIDForm, nhomSuDung);
                    if (count == 0)
                    {
                        Cls_PhanQuyen_NhomSuDung_Form pq_nhomsd_form = new Cls_PhanQuyen_NhomSuDung_Form();
                        pq_nhomsd_form.ID_Form = strIDForm;
                        pq_nhomsd_form.NhomSuDung = nhomSuDung;
                        pq_nhomsd_form.TruyCap = false;
                        pq_nhomsd_form.ThayDoiDuLieu = false;
                        pq_nhomsd_form.Hidden = false;
                        pq_nhomsd_form.doInsert();
                    }
                }
                return Cls_PhanQuyen_NhomSuDung_Form.GetDataTable_With_NhomSuDung_HAS_TENHOM_FROM(nhomSuDung);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Copies ID, group, form and both rights from a grid row; Hidden is not copied.
        /// </summary>
        private static void setPhanQuyen_NhomSuDung_Form(ref Cls_PhanQuyen_NhomSuDung_Form PhanQuyen_NhomSuDung_Form, DataRow dr)
        {
            PhanQuyen_NhomSuDung_Form.ID = Convert.ToInt32(dr["ID"]);
            PhanQuyen_NhomSuDung_Form.NhomSuDung = Convert.ToInt32(dr[fn_NhomSuDung]);
            PhanQuyen_NhomSuDung_Form.ID_Form = dr[fn_ID_Form].ToString();
            PhanQuyen_NhomSuDung_Form.TruyCap = Convert.ToBoolean(dr[fn_TruyCap]);
            PhanQuyen_NhomSuDung_Form.ThayDoiDuLieu = Convert.ToBoolean(dr[fn_ThayDoiDuLieu]);
        }
        public static bool doSAVE(DataTable dtData)
        {
            try
            {

                // Returns false when nothing changed. Each changed row is written on its own and
                // no transaction is opened here, so writes made before a failure are not undone by
                // this method; AcceptChanges is not called either, so the table still shows every
                // row as pending.
                if (dtData.GetChanges() == null) return false;
                foreach (DataRow dr in dtData.GetChanges().Rows)
                {
                    Cls_PhanQuyen_NhomSuDung_Form pq_nhsd = new Cls_PhanQuyen_NhomSuDung_Form();

                    switch (dr.RowState)
                    {
                        case DataRowState.Modified:
                            setPhanQuyen_NhomSuDung_Form(ref pq_nhsd, dr);
                            pq_nhsd.ID_find = Convert.ToInt32(dr["ID"]);
                            pq_nhsd.doUpdate();
                            break;
                        case DataRowState.Added:
                            setPhanQuyen_NhomSuDung_Form(ref pq_nhsd, dr);
                            pq_nhsd.doInsert();
                            break;
                        case DataRowState.Deleted:
                            // A deleted row's current values cannot be read, so its ID is taken
                            // from the Original version.
                            pq_nhsd.ID_find = Convert.ToInt32(dr["ID", DataRowVersion.Original]);
                            pq_nhsd.doDelete();
                            break;
                    }
                }
                return true;
            }
            catch
            {
                // Any failure, including one from the business calls, is replaced by this fixed
                // message and the original exception is dropped.
                throw new Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
            }
        }
        public static void doCHECK(DataTable dtData)
        {
            // Deleted rows are skipped because reading their current ID would throw.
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
    }
}
