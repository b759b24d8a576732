/*
 * Decides whether the current user, taken from BaoMat.UserName and BaoMat.NhomSuDung, may open a
 * form, change its data, or use each module. Both Check methods run CheckQuyenTruyCap, which
 * stores its answer in shared static flags that every call recomputes, then show a warning box
 * when the answer is no. GetRightModule must run before RightModule is read.
 */
using System;
using System.Windows.Forms;
using System.Data;
using RenviRex;


namespace RenviRex
{
    public class QuyenTruyCap
    {
        static private bool IsAccessFrom
        {
            get { return _isAccessFrom; }
            set { _isAccessFrom = value; }
        }
        static private bool IsChangeData
        {
            get { return _isChangeData; }
            set { _isChangeData = value; }
        }
        static private bool _isAccessFrom;
        static private bool _isChangeData;
        /// <summary>
        /// Starts from no rights, and an empty form ID keeps both flags false. The user name is
        /// lowercased before it is compared, so the administrator name in any letter case gets both
        /// rights. Other users get the first row of their group's permission for the form; no row,
        /// or a null table, leaves both false.
        /// </summary>
        private static void CheckQuyenTruyCap(string iD_Form)
        {
            IsAccessFrom = false; IsChangeData = false;
            if (iD_Form != string.Empty)
            {
                // check administrator
                if (BaoMat.UserName.ToLower() == STR_ADMINISTRATOR)
                {
                    IsAccessFrom = true; IsChangeData = true;
                }
                else
                {
                    DataTable tb;
                    tb = Library.Business.Cls_PhanQuyen_NhomSuDung_Form.getDataTable_With_ID_Form_NhomSuDung(iD_Form, BaoMat.NhomSuDung);
                    if (tb != null)
                    {
                        if (tb.Rows.Count == 0)
                        {
                            IsAccessFrom = false; IsChangeData = false;
                        }
                        else
                        {
                            IsAccessFrom = Convert.ToBoolean(tb.Rows[0]["TruyCap"]);
                            IsChangeData = Convert.ToBoolean(tb.Rows[0]["ThayDoiDuLieu"]);
                        }
                    }
                }
            }
        }
        public static bool CheckIsAccessFrom(string iD_Form)
        {
            CheckQuyenTruyCap(iD_Form);

            if (!IsAccessFrom)
            {

                MessageBox.Show("Bạn không có quyền truy cập chức năng này", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            return IsAccessFrom;
        }
        public static bool CheckIsChangeData(string iD_Form)
        {
            CheckQuyenTruyCap(iD_Form);
            if (!IsChangeData)
            {
                MessageBox.Show("Bạn không có quyền sửa đổi dữ liệu", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            return IsChangeData;
        }
        public  static   bool[] RightModule;
        /// <summary>
        /// Builds one flag per row of the group's module rights table in row order, so
        /// RightModule[i] matches the i-th row of getDataTable_With_NhomSuDung. Here the user name
        /// is compared without lowercasing, so only the exact lowercase name gets every flag set to
        /// true.
        /// </summary>
        public  static   void GetRightModule()
        {
            try
            {
                DataTable table =Library.Business.Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_NhomSuDung(BaoMat.NhomSuDung);
                RightModule=new bool[table.Rows.Count];
                int i=0;
                foreach (DataRow dr in table.Rows)
                {
                    bool truyCap = Convert.ToBoolean(dr["TruyCap"]);
                    if (BaoMat.UserName == STR_ADMINISTRATOR)
                        RightModule[i] = true;
                    else
                        RightModule[i] = truyCap;
                    i++;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static string STR_ADMINISTRATOR = "administrator";
        public string strThongBaoKhongPhaiQuyenTruyCap = "Bạn không có quyền truy cập vào chức năng này";

    }
}
