/*
 * Holds the logged-in user's state in static fields shared by the whole process, and checks and
 * changes the password. Callers set UserName and Password first. CheckUser then looks the pair up
 * through Cls_PhanQuyen_User and, on a match, fills NhomSuDung, HoTenNguoiDung and MoTaNhomSuDung
 * from the database. IsAdministrator and Get_CauXinChao read that state afterwards, and
 * ChangePassword compares the old password against the stored Password.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Library.Business;

namespace RenviRex
{
    public class BaoMat
    {
        public string strThongBaoKhongPhaiNguoiDung = "Bạn đã nhập thông tin đăng nhập không đúng";

        public const int GROUP_ADMIN = 1;

        private static string userName;
        private static string hoTenNguoiDung;
        private static string passWord;

        public static string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public static string HoTenNguoiDung
        {
            get { return hoTenNguoiDung; }
            set { hoTenNguoiDung = value; }
        }
        public static string Password
        {
            get { return passWord; }
            set { passWord = value; }
        }
        private static int _nhomSuDung;
        public static int NhomSuDung
        {
            get { return _nhomSuDung; }
            set { _nhomSuDung = value; }
        }
        private static string _moTaNhomSuDung;
        public static string MoTaNhomSuDung
        {
            get { return _moTaNhomSuDung; }
            set { _moTaNhomSuDung = value; }
        }
        /// <summary>
        /// True only when the group stored by CheckUser equals GROUP_ADMIN, which is 1.
        /// </summary>
        public static bool IsAdministrator()
        {
            if (NhomSuDung == GROUP_ADMIN)
                return true;
            return false;
        }
        public static bool CheckUser()
        {
            // Null or empty credentials fail before any query runs.
            if (UserName == null || Password == null || UserName == string.Empty || Password == string.Empty)
                return false;
            DataTable dt_User = Cls_PhanQuyen_User.GetData_UserName_Password(UserName, Password);
            if (dt_User.Rows.Count == 0)
                return false; // Khong ton tai user: Cancel login
            else
            {
                // Only the first matching row is used, and its group key then selects the MoTa
                // text through Cls_PhanQuyen_NhomSuDung.getDataTable_My.
                NhomSuDung = System.Convert.ToInt16(dt_User.Rows[0]["NhomSuDung"]);
                HoTenNguoiDung = dt_User.Rows[0]["HoTen"].ToString();
                MoTaNhomSuDung = Cls_PhanQuyen_NhomSuDung.getDataTable_My(NhomSuDung).Rows[0]["MoTa"].ToString();
                return true; // Login OK
            }
        }
        public static bool ChangePassword(string matKhauCu, string mk1, string mk2)
        {
            // All three inputs are trimmed, so " abc " matches a stored Password of "abc". The
            // checks run in order: empty new password, wrong old password, then mismatched new
            // passwords. Each one shows its own warning and returns false.
            matKhauCu = matKhauCu.Trim();
            mk1 = mk1.Trim();
            mk2 = mk2.Trim();
            if(mk1.Length==0 || mk2.Length == 0)
            {
                MessageBox.Show("Mật khẩu mới phải nhập","Thông báo",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return false;
            }
            if(matKhauCu != Password)
            {
                MessageBox.Show("Mật khẩu cũ chưa đúng", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if(mk1!=mk2)
            {
                MessageBox.Show("Mật khẩu mới chưa trùng nhau", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                // If the store call reports failure, the method returns false without showing a
                // message.
                if (Cls_PhanQuyen_User.CapNhatLaiMatKhau(UserName,mk1))
                {
                    MessageBox.Show("Mật khẩu đã thay đổi thành công", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
                return false;
            }
        }
        public static string Get_CauXinChao()
        {
            return "Xin chào: " + HoTenNguoiDung;
        }
    }
}
