/*
 * Checks the runtime permission checks in QuyenTruyCap after a login. The constructor seeds logins
 * for an and administrator, two modules and two forms. It then grants group 5 access to
 * frmPhieuThu without change rights, drops its frmNhapKho row before saving, and grants access to
 * module 1 only. It also builds the module grid for BaoMat.GROUP_ADMIN. The count that
 * DongHopThongBao returns is compared with the number of refused checks.
 */
using System.Data;
using Library.Controller;
using RenviRex;
using Xunit;

public class QuyenTruyCapTests : CoSoDuLieuTrong
{
    public QuyenTruyCapTests()
    {
        ThemQuanTriVaKeToan();
        ThemModule(1, "Kế toán");
        ThemModule(2, "Kho");
        ThemForm(1, "frmPhieuThu", 1, "Phiếu thu");
        ThemForm(2, "frmNhapKho", 2, "Nhập kho");

        // Nhóm kế toán: xem phiếu thu nhưng không sửa, không có dòng nào cho nhập kho; chỉ module kế toán
        DataTable quyenForm = Controller_PhanQuyen_NhomSuDung_Form.TaoDuLieuChoCapNhatDuLieu(5);
        quyenForm.Rows[0]["TruyCap"] = true;
        quyenForm.Rows[1].Delete();
        Controller_PhanQuyen_NhomSuDung_Form.doSAVE(quyenForm);
        DataTable quyenModule = Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu(5);
        quyenModule.Rows[0]["TruyCap"] = true;
        Controller_PhanQuyen_NhomSuDung_Module.doSAVE(quyenModule);
        Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu(BaoMat.GROUP_ADMIN);
    }

    [Fact]
    public void QuyenForm_TheoNhomCuaNguoiDung_TuChoiCoCanhBao()
    {
        Assert.True(DangNhap("an", "123"));
        bool xemPhieuThu = false, suaPhieuThu = true, xemNhapKho = true, xemKhongTen = true;

        // Three checks return false: change rights on frmPhieuThu, access to frmNhapKho and access
        // to an empty name. The count is therefore 3, and the repeated frmPhieuThu check succeeds
        // and adds nothing.
        int soHop = DongHopThongBao(() =>
        {
            xemPhieuThu = QuyenTruyCap.CheckIsAccessFrom("frmPhieuThu");
            suaPhieuThu = QuyenTruyCap.CheckIsChangeData("frmPhieuThu");
            xemNhapKho = QuyenTruyCap.CheckIsAccessFrom("frmNhapKho");
            QuyenTruyCap.CheckIsAccessFrom("frmPhieuThu");
            xemKhongTen = QuyenTruyCap.CheckIsAccessFrom(""); // không giữ quyền của form trước
        });

        Assert.True(xemPhieuThu);
        Assert.False(suaPhieuThu);
        Assert.False(xemNhapKho);
        Assert.False(xemKhongTen);
        Assert.Equal(3, soHop);
    }

    [Fact]
    public void QuyenForm_Administrator_LuonDuocPhep()
    {
        Assert.True(DangNhap("administrator", "admin"));
        bool xem = false, sua = false;

        // The administrator passes both checks on frmNhapKho, and the count is 0.
        Assert.Equal(0, DongHopThongBao(() =>
        {
            xem = QuyenTruyCap.CheckIsAccessFrom("frmNhapKho");
            sua = QuyenTruyCap.CheckIsChangeData("frmNhapKho");
        }));
        Assert.True(xem && sua);
    }

    [Fact]
    public void QuyenModule_TheoThuTuModule()
    {
        Assert.True(DangNhap("an", "123"));
        // After GetRightModule, RightModule holds one flag per module in module order. Group 5
        // gets only module 1, and the administrator gets both.
        QuyenTruyCap.GetRightModule();
        Assert.Equal(new[] { true, false }, QuyenTruyCap.RightModule);

        Assert.True(DangNhap("administrator", "admin"));
        QuyenTruyCap.GetRightModule();
        Assert.Equal(new[] { true, true }, QuyenTruyCap.RightModule);
    }
}
