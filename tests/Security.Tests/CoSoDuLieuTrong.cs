using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Library.Business;
using Library.Controller;
using RenviRex;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Mỗi test bắt đầu với sáu bảng phân quyền trống trên máy chủ thay thế; dữ liệu được nhập như các lưới quản trị nhập
/// </summary>
public abstract class CoSoDuLieuTrong
{
    protected CoSoDuLieuTrong()
    {
        foreach (string bang in new[] { "tbPhanQuyen_User", "tbPhanQuyen_NhomSuDung", "tbPhanQuyen_Module",
                                        "tbPhanQuyen_Form", "tbPhanQuyen_NhomSuDung_Module", "tbPhanQuyen_NhomSuDung_Form" })
            Cls_PhanQuyen_User.doSQL("DELETE FROM " + bang);
    }

    protected static void ThemNhom(int stt, int nhomSuDung, string moTa)
    {
        ThemDong(Cls_PhanQuyen_NhomSuDung.getDataTable_NULL(), Controller_PhanQuyen_NhomSuDung.doCHECK, Controller_PhanQuyen_NhomSuDung.doSAVE, stt, nhomSuDung, moTa);
    }

    protected static void ThemNguoiDung(string userName, string hoTen, string password, int nhomSuDung)
    {
        ThemDong(Cls_PhanQuyen_User.getDataTable_NULL(), Controller_PhanQuyen_User.doCHECK, Controller_PhanQuyen_User.doSAVE, userName, hoTen, password, nhomSuDung);
    }

    protected static void ThemModule(int idModule, string tenModule)
    {
        ThemDong(Cls_PhanQuyen_Module.getDataTable_NULL(), Controller_PhanQuyen_Module.doCHECK, Controller_PhanQuyen_Module.doSAVE, idModule, tenModule);
    }

    protected static void ThemForm(int viTriRec, string idForm, int idModule, string dienGiai)
    {
        ThemDong(Cls_PhanQuyen_Form.getDataTable_NULL(), Controller_PhanQuyen_Form.doCHECK, Controller_PhanQuyen_Form.doSAVE, viTriRec, idForm, idModule, dienGiai);
    }

    /// <summary>
    /// Nhóm quản trị với người dùng administrator (mật khẩu admin), nhóm kế toán (5) với người dùng an (mật khẩu 123)
    /// </summary>
    protected static void ThemQuanTriVaKeToan()
    {
        ThemNhom(1, BaoMat.GROUP_ADMIN, "Quản trị hệ thống");
        ThemNhom(2, 5, "Kế toán");
        ThemNguoiDung("administrator", "Quản trị viên", "admin", BaoMat.GROUP_ADMIN);
        ThemNguoiDung("an", "Nguyễn Văn An", "123", 5);
    }

    static void ThemDong(DataTable luoi, Action<DataTable> kiemTra, Func<DataTable, bool> luu, params object[] giaTri)
    {
        luoi.Rows.Add(giaTri);
        kiemTra(luoi);
        luu(luoi);
    }

    protected static bool DangNhap(string userName, string password)
    {
        BaoMat.UserName = userName;
        BaoMat.Password = password;
        return BaoMat.CheckUser();
    }

    protected static object[] Cot(DataTable bang, string tenCot)
    {
        return bang.Rows.Cast<DataRow>().Select(dong => dong[tenCot]).ToArray();
    }

    /// <summary>
    /// Gọi hàm, đóng mọi hộp thông báo mà hàm mở (như người dùng bấm OK) và trả về số hộp đã đóng
    /// </summary>
    protected static int DongHopThongBao(Action goi)
    {
        int soHop = 0;
        using (var dongHo = new Timer { Interval = 100 })
        {
            dongHo.Tick += (s, e) =>
            {
                foreach (Form hop in Application.OpenForms.Cast<Form>().ToList())
                {
                    soHop++;
                    hop.Close();
                }
            };
            dongHo.Start();
            goi();
        }
        return soHop;
    }
}
