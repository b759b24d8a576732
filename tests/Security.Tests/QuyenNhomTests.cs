/*
 * Tests the tables that link a user group to modules and to forms. TaoDuLieuChoCapNhatDuLieu
 * builds the editing grid for one group, with one row per module or form. It creates the rows the
 * group lacks and keeps the rows it already has. Ticks in TruyCap and ThayDoiDuLieu are then saved
 * through doCHECK and doSAVE. The last test works the module link table directly, with its
 * auto-increment ID and its queries by group and by module.
 */
using System.Data;
using Library.Business;
using Library.Controller;
using Xunit;

public class QuyenNhomTests : CoSoDuLieuTrong
{
    /// <summary>
    /// xUnit creates a new instance for each test, so group 5 and modules 1 and 2 are seeded before
    /// every test.
    /// </summary>
    public QuyenNhomTests()
    {
        ThemNhom(1, 5, "Kế toán");
        ThemModule(1, "Kế toán");
        ThemModule(2, "Kho");
    }

    [Fact]
    public void QuyenModule_TaoDongThieu_VaLuuDauTick()
    {
        // The constructor arguments are group, module, TruyCap and a second flag, as the grid
        // below reads module 2 back with TruyCap true.
        new Cls_PhanQuyen_NhomSuDung_Module(5, 2, true, false).doInsert(); // nhóm đã có dòng cho module 2

        // Module 1 gets a new row with access unset, and module 2 keeps its stored row, so the
        // grid reads false, true in module order.
        DataTable luoi = Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu(5);
        Assert.Equal(new object[] { 1, 2 }, Cot(luoi, "ID_Module"));
        Assert.Equal(new object[] { false, true }, Cot(luoi, "TruyCap"));
        luoi.Rows[0]["TruyCap"] = true;
        luoi.Rows[1]["TruyCap"] = false;
        Controller_PhanQuyen_NhomSuDung_Module.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_NhomSuDung_Module.doSAVE(luoi));

        // The rebuilt grid reads the stored rows, so the flipped ticks come back as true, false.
        luoi = Controller_PhanQuyen_NhomSuDung_Module.TaoDuLieuChoCapNhatDuLieu(5); // không thêm dòng nào nữa
        Assert.Equal(new object[] { 1, 2 }, Cot(luoi, "ID_Module"));
        Assert.Equal(new object[] { true, false }, Cot(luoi, "TruyCap"));
    }

    [Fact]
    public void QuyenForm_TaoDongThieu_VaLuuDauTick()
    {
        ThemForm(1, "frmPhieuThu", 1, "Phiếu thu");
        ThemForm(2, "frmNhapKho", 2, "Nhập kho");

        // Each form row is joined with its description and its module name: frmPhieuThu belongs to
        // module 1 and frmNhapKho to module 2. Both new rows start with access unset.
        DataTable luoi = Controller_PhanQuyen_NhomSuDung_Form.TaoDuLieuChoCapNhatDuLieu(5);
        Assert.Equal(new object[] { "frmPhieuThu", "frmNhapKho" }, Cot(luoi, "ID_Form"));
        Assert.Equal(new object[] { "Phiếu thu", "Nhập kho" }, Cot(luoi, "DienGiai"));
        Assert.Equal(new object[] { "Kế toán", "Kho" }, Cot(luoi, "TenModule"));
        Assert.Equal(new object[] { false, false }, Cot(luoi, "TruyCap"));
        luoi.Rows[0]["TruyCap"] = true;
        luoi.Rows[0]["ThayDoiDuLieu"] = true;
        luoi.Rows[1]["TruyCap"] = true;
        Controller_PhanQuyen_NhomSuDung_Form.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_NhomSuDung_Form.doSAVE(luoi));

        // frmNhapKho got access without change rights, so its ThayDoiDuLieu stays false.
        // Rebuilding the grid still gives two rows.
        Assert.Equal(2, Controller_PhanQuyen_NhomSuDung_Form.TaoDuLieuChoCapNhatDuLieu(5).Rows.Count);
        DataRow phieuThu = Cls_PhanQuyen_NhomSuDung_Form.getDataTable_With_ID_Form_NhomSuDung("frmPhieuThu", 5).Rows[0];
        DataRow nhapKho = Cls_PhanQuyen_NhomSuDung_Form.getDataTable_With_ID_Form_NhomSuDung("frmNhapKho", 5).Rows[0];
        Assert.Equal(new object[] { true, true, true, false },
                     new[] { phieuThu["TruyCap"], phieuThu["ThayDoiDuLieu"], nhapKho["TruyCap"], nhapKho["ThayDoiDuLieu"] });
    }

    [Fact]
    public void QuyenModule_TruyVanTheoNhomVaTheoModule()
    {
        ThemNhom(2, 6, "Kho");
        // The three inserts get IDs 1, 2 and 3, so the largest auto ID goes from 0 to 3. Row 2
        // (group 5, module 2, no access) is then hidden.
        Assert.Equal(0, Cls_PhanQuyen_NhomSuDung_Module.getMaxIdAuto()); // bảng trống
        new Cls_PhanQuyen_NhomSuDung_Module(5, 1, true, false).doInsert();
        new Cls_PhanQuyen_NhomSuDung_Module(5, 2, false, false).doInsert();
        new Cls_PhanQuyen_NhomSuDung_Module(6, 2, true, false).doInsert();
        Assert.Equal(3, Cls_PhanQuyen_NhomSuDung_Module.getMaxIdAuto()); // mã tự tăng
        Assert.Equal(1, new Cls_PhanQuyen_NhomSuDung_Module { ID_find = 2, Hidden = true }.doUpdateHidden());

        // With row 2 hidden, group 5 has one visible link, to module 1. Module 2 has one hidden
        // link (group 5) and one visible link (group 6). The pair of group 6 and module 2 matches
        // only row 3.
        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung_Module.countRows(true));
        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung_Module.countByNhomSuDung(5, false));
        Assert.Equal(new object[] { 1 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_NhomSuDung(5, false), "ID_Module"));
        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung_Module.countByID_Module(2, true));
        Assert.Equal(new object[] { 6 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_ID_Module(2, false), "NhomSuDung"));
        Assert.Equal(new object[] { 5, 6 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_ID_Module(2), "NhomSuDung"));
        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung_Module.count_With_NhomSuDung_ID_Module(6, 2));
        Assert.Equal(new object[] { 3 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_With_NhomSuDung_ID_Module(6, 2), "ID"));
        Assert.Equal(new object[] { 1, 2, 3 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_My_Key(), "ID"));
        // The filter compares TruyCap with 0, which matches only row 2, the one inserted without
        // access.
        Assert.Equal(new object[] { 2 }, Cot(Cls_PhanQuyen_NhomSuDung_Module.getDataTable_Where("TruyCap = 0", ""), "ID"));

        // doDelete removes the row chosen by ID_find and returns 1.
        Assert.Equal(1, new Cls_PhanQuyen_NhomSuDung_Module { ID_find = 3 }.doDelete());
        Assert.False(Cls_PhanQuyen_NhomSuDung_Module.Exits_Key(3));
        Assert.True(new Cls_PhanQuyen_NhomSuDung_Module { ID = 1 }.Exits_Key());
    }
}
