using System;
using System.Data;
using System.Text;
using Library.Business;
using Library.Controller;
using RenviRex;

/// <summary>
/// Làm phần việc của các form trong ứng dụng: nhập nhóm, người dùng, module, form và quyền qua các Controller,
/// rồi đăng nhập, kiểm tra quyền và đổi mật khẩu. Các hộp thông báo chờ người dùng bấm OK.
/// </summary>
static class Program
{
    static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);

        DataTable nhom = Cls_PhanQuyen_NhomSuDung.getDataTable_NULL();
        nhom.Rows.Add(1, 5, "Kế toán");
        Controller_PhanQuyen_NhomSuDung.doCHECK(nhom);
        Controller_PhanQuyen_NhomSuDung.doSAVE(nhom);

        DataTable nguoiDung = Cls_PhanQuyen_User.getDataTable_NULL();
        nguoiDung.Rows.Add("an", "Nguyễn Văn An", "123", 5);
        Controller_PhanQuyen_User.doCHECK(nguoiDung);
        Controller_PhanQuyen_User.doSAVE(nguoiDung);

        DataTable module = Cls_PhanQuyen_Module.getDataTable_NULL();
        module.Rows.Add(1, "Kế toán");
        Controller_PhanQuyen_Module.doCHECK(module);
        Controller_PhanQuyen_Module.doSAVE(module);

        DataTable form = Cls_PhanQuyen_Form.getDataTable_NULL();
        form.Rows.Add(1, "frmPhieuThu", 1, "Phiếu thu");
        form.Rows.Add(2, "frmNhapKho", 1, "Nhập kho");
        Controller_PhanQuyen_Form.doCHECK(form);
        Controller_PhanQuyen_Form.doSAVE(form);

        // Nhóm kế toán được dùng và sửa phiếu thu, được vào module kế toán
        DataTable quyenForm = Controller_PhanQuyen_NhomSuDung_Form.TaoDuLieuChoCapNhatDuLieu(5);
        quyenForm.Rows[0]["TruyCap"] = true;
        quyenForm.Rows[0]["ThayDoiDuLieu"] = true;
        Controller_PhanQuyen_NhomSuDung_Form.doSAVE(quyenForm);
        DataTable quyenModule = Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu(5);
        quyenModule.Rows[0]["TruyCap"] = true;
        Controller_PhanQuyen_NhomSuDung_Module.doSAVE(quyenModule);

        BaoMat.UserName = "an";
        BaoMat.Password = "123";
        Console.WriteLine("Đăng nhập: " + BaoMat.CheckUser());
        Console.WriteLine(BaoMat.Get_CauXinChao() + " (nhóm " + BaoMat.MoTaNhomSuDung + ")");
        foreach (string idForm in new[] { "frmPhieuThu", "frmNhapKho" })
            Console.WriteLine(idForm + ": truy cập " + QuyenTruyCap.CheckIsAccessFrom(idForm) + ", sửa dữ liệu " + QuyenTruyCap.CheckIsChangeData(idForm));
        QuyenTruyCap.GetRightModule();
        Console.WriteLine("Quyền module: " + string.Join(", ", QuyenTruyCap.RightModule));
        Console.WriteLine("Đổi mật khẩu: " + BaoMat.ChangePassword("123", "456", "456"));
    }
}
