/*
 * Exercises the form-permission table through its grid workflow and its static query helpers. Each
 * grid round trip loads a table from Cls_PhanQuyen_Form, edits rows in memory, runs
 * Controller_PhanQuyen_Form.doCHECK and then doSAVE, and reloads the table to see what was stored.
 * The first test also follows the ViTriRec position column through getMaxSTT, getIdBySTT and
 * doSortList. The second seeds rows directly and checks counting, filtering, hiding and key
 * renaming.
 */
using System.Data;
using Library.Business;
using Library.Controller;
using Xunit;

public class FormTests : CoSoDuLieuTrong
{
    [Fact]
    public void LuoiForm_ThemSuaXoa_TheoViTri()
    {
        // Rows are added out of position order, with values in the order ViTriRec, ID_Form,
        // ID_Module, DienGiai, which is how the reload below reads them back.
        DataTable luoi = Cls_PhanQuyen_Form.getDataTable_NULL();
        luoi.Rows.Add(2, "frmNhapKho", 2, "Nhập kho");
        luoi.Rows.Add(1, "frmPhieuThu", 1, "Phiếu thu");
        luoi.Rows.Add(3, "frmTonKho", 2, "Tồn kho");
        Controller_PhanQuyen_Form.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_Form.doSAVE(luoi));

        luoi = Cls_PhanQuyen_Form.getDataTable_My();
        Assert.Equal(new object[] { "frmPhieuThu", "frmNhapKho", "frmTonKho" }, Cot(luoi, "ID_Form")); // theo ViTriRec
        Assert.Equal(new object[] { 1, 2, 2 }, Cot(luoi, "ID_Module"));
        luoi.Rows[0]["ID_Form"] = "frmPhieuThuTien"; // sửa cả khóa: lưu phải tìm theo mã cũ
        luoi.Rows[0]["DienGiai"] = "Phiếu thu tiền";
        luoi.Rows[0]["ViTriRec"] = 4; // sửa khóa và vị trí trong cùng một lần lưu
        luoi.Rows[1]["ViTriRec"] = 5;
        // Delete on a loaded row only marks it Deleted, so the row is still in the grid when
        // doSAVE runs, and the reload shows it gone from the store.
        luoi.Rows[2].Delete();
        Controller_PhanQuyen_Form.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_Form.doSAVE(luoi));

        luoi = Cls_PhanQuyen_Form.getDataTable_My();
        Assert.Equal(new object[] { "frmPhieuThuTien", "frmNhapKho" }, Cot(luoi, "ID_Form"));
        Assert.Equal(new object[] { "Phiếu thu tiền", "Nhập kho" }, Cot(luoi, "DienGiai"));
        Assert.Equal(new object[] { 1, 2 }, Cot(luoi, "ID_Module")); // sửa dòng không xóa module của form
        Assert.Equal(new object[] { 4, 5 }, Cot(luoi, "ViTriRec"));
        // After the edits the positions are 4 and 5, so the largest position is 5 and position 5
        // maps to frmNhapKho.
        Assert.Equal(5, Cls_PhanQuyen_Form.getMaxSTT());
        Assert.Equal("frmNhapKho", Cls_PhanQuyen_Form.getIdBySTT(5));

        // doSortList renumbers the positions to 1..n and keeps their order: 4 and 5 become 1 and
        // 2. Position 5 then maps to no form, and getIdBySTT returns an empty string.
        Assert.True(new Cls_PhanQuyen_Form().doSortList());
        Assert.Equal(new object[] { 1, 2 }, Cot(Cls_PhanQuyen_Form.getDataTable_My(), "ViTriRec"));
        Assert.Equal("frmNhapKho", Cls_PhanQuyen_Form.getIdBySTT(2));
        Assert.Equal("", Cls_PhanQuyen_Form.getIdBySTT(5));
    }

    [Fact]
    public void CacHamKhac_DemLocAnVaDoiKhoa()
    {
        ThemForm(1, "frmPhieuThu", 1, "Phiếu thu");
        ThemForm(2, "frmNhapKho", 2, "Nhập kho");
        // The row to hide is chosen through ID_Form_find, and the call returns 1 for the one
        // matching form.
        Assert.Equal(1, new Cls_PhanQuyen_Form { ID_Form_find = "frmNhapKho", Hidden = true }.doUpdateHidden());

        // countRows(true) counts the one hidden form, yet getDataTable_My_Key still lists both
        // forms, so that query includes hidden rows.
        Assert.Equal(1, Cls_PhanQuyen_Form.countRows(true));
        Assert.Equal(new object[] { "frmNhapKho" }, Cot(Cls_PhanQuyen_Form.getDataTable_Hidden(true), "ID_Form"));
        Assert.Equal(new object[] { "frmPhieuThu", "frmNhapKho" }, Cot(Cls_PhanQuyen_Form.getDataTable_My_Key(), "ID_Form"));
        // getDataTable_Where takes a filter and an ordering; here it selects module 2 and sorts by
        // ID_Form.
        Assert.Equal(new object[] { "frmNhapKho" }, Cot(Cls_PhanQuyen_Form.getDataTable_Where("ID_Module = 2", "ID_Form"), "ID_Form"));
        Assert.Equal("Phiếu thu", Cls_PhanQuyen_Form.getDataTable_My("frmPhieuThu").Rows[0]["DienGiai"]);

        // Exits_Key is called both as an instance method on ID_Form and as a static method on a
        // key string. doUpdate_KEY renames frmNhapKho to frmNhapHang, so only the new key remains.
        Assert.True(new Cls_PhanQuyen_Form { ID_Form = "frmPhieuThu" }.Exits_Key());
        Assert.Equal(1, Cls_PhanQuyen_Form.doUpdate_KEY("frmNhapKho", "frmNhapHang"));
        Assert.False(Cls_PhanQuyen_Form.Exits_Key("frmNhapKho"));
        Assert.True(Cls_PhanQuyen_Form.Exits_Key("frmNhapHang"));
    }
}
