/*
 * Checks how failures come out: a bad filter returns null, a failing save throws with the
 * controller's message, and a duplicate key is rejected during the check. The log path is built
 * from the application base directory and Log_DB.str_TenTepNhatKy. The file is deleted before each
 * logged action so that exactly one new line can be asserted.
 */
using System;
using System.IO;
using Library.Business;
using Library.Controller;
using MyLog;
using Xunit;

public class LoiTests : CoSoDuLieuTrong
{
    static readonly string TepNhatKy = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Log_DB.str_TenTepNhatKy);

    [Fact]
    public void DieuKienLocSai_TraVeNull_VaGhiNhatKy()
    {
        File.Delete(TepNhatKy);

        // The unknown column makes the query fail. The result is null, and a single log line names
        // both the table and the full SQL.
        Assert.Null(Cls_PhanQuyen_Module.getDataTable_Where("CotKhongCo = 1", ""));

        string dong = Assert.Single(File.ReadAllLines(TepNhatKy));
        Assert.Contains("tbPhanQuyen_Module", dong);
        Assert.Contains("SELECT * FROM tbPhanQuyen_Module WHERE CotKhongCo = 1", dong);
        // Only the text after the first " - " is searched, so the match on the column cannot come
        // from text before that separator.
        Assert.Contains("CotKhongCo", dong.Substring(dong.IndexOf(" - ")));
    }

    [Fact]
    public void LuuLoi_BaoThongDiepCuaController_VaGhiNhatKy()
    {
        ThemModule(1, "Kế toán");
        File.Delete(TepNhatKy);
        var luoi = Cls_PhanQuyen_Module.getDataTable_NULL();
        luoi.Rows.Add(1, "Trùng mã");
        Controller_PhanQuyen_Module.doCHECK(luoi); // lưới module không kiểm tra trùng

        // The second row with ID_Module 1 fails in the store. The message starts with the
        // controller's save-failure text, and the stored name of module 1 is left as it was.
        Exception loi = Assert.Throws<Exception>(() => Controller_PhanQuyen_Module.doSAVE(luoi));

        Assert.StartsWith("Quá trình lưu dữ liệu bị lỗi", loi.Message);
        Assert.Contains("tbPhanQuyen_Module", Assert.Single(File.ReadAllLines(TepNhatKy)));
        Assert.Equal("Kế toán", Cls_PhanQuyen_Module.getDataTable_My(1).Rows[0]["TenModule"]);
    }

    [Fact]
    public void KiemTra_TuChoiMaDaCo_TrongLuoiForm()
    {
        ThemForm(1, "frmPhieuThu", 1, "Phiếu thu");
        var luoi = Cls_PhanQuyen_Form.getDataTable_NULL();
        luoi.Rows.Add(2, "frmPhieuThu", 1, "Trùng mã");

        // The grid row repeats a key already in the table, so doCHECK throws with the message that
        // Controller_Common.ThongBaoNhapBiTrung builds for that column and value.
        Exception loi = Assert.Throws<Exception>(() => Controller_PhanQuyen_Form.doCHECK(luoi));
        Assert.Equal(Controller_Common.ThongBaoNhapBiTrung("ID_Form", "frmPhieuThu"), loi.Message);
    }
}
