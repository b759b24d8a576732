/*
 * Covers the module-permission table, whose rows are given as ID_Module and TenModule. A grid
 * round trip goes through Controller_PhanQuyen_Module.doCHECK and doSAVE with inserts, a key
 * change and a delete. The second test then checks the static count, filter, hide and rename
 * helpers of Cls_PhanQuyen_Module.
 */
using System.Data;
using Library.Business;
using Library.Controller;
using Xunit;

public class ModuleTests : CoSoDuLieuTrong
{
    [Fact]
    public void LuoiModule_ThemSuaXoa_LuuVaoBang()
    {
        DataTable luoi = Cls_PhanQuyen_Module.getDataTable_NULL();
        luoi.Rows.Add(1, "Kế toán");
        luoi.Rows.Add(2, "Kho");
        luoi.Rows.Add(3, "Nhân sự");
        Controller_PhanQuyen_Module.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_Module.doSAVE(luoi));

        luoi = Cls_PhanQuyen_Module.getDataTable_My();
        luoi.Rows[1]["ID_Module"] = 4; // sửa cả khóa: lưu phải tìm theo mã cũ
        luoi.Rows[1]["TenModule"] = "Kho hàng";
        // Module 3 is deleted in the same save that renumbers module 2 to 4, so the reload shows
        // modules 1 and 4.
        luoi.Rows[2].Delete();
        Controller_PhanQuyen_Module.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_Module.doSAVE(luoi));

        DataTable luu = Cls_PhanQuyen_Module.getDataTable_My();
        Assert.Equal(new object[] { 1, 4 }, Cot(luu, "ID_Module"));
        Assert.Equal(new object[] { "Kế toán", "Kho hàng" }, Cot(luu, "TenModule"));
    }

    [Fact]
    public void CacHamKhac_DemLocAnVaDoiKhoa()
    {
        ThemModule(1, "Kế toán");
        ThemModule(2, "Kho");
        // After module 2 is hidden, one module is left visible, so countRows(false) is 1.
        // getDataTable_My_Key still returns both modules.
        Assert.Equal(1, new Cls_PhanQuyen_Module { ID_Module_find = 2, Hidden = true }.doUpdateHidden());

        Assert.Equal(1, Cls_PhanQuyen_Module.countRows(false));
        Assert.Equal(new object[] { 2 }, Cot(Cls_PhanQuyen_Module.getDataTable_Hidden(true), "ID_Module"));
        Assert.Equal(new object[] { 1, 2 }, Cot(Cls_PhanQuyen_Module.getDataTable_My_Key(), "ID_Module"));
        Assert.Equal(new object[] { "Kho" }, Cot(Cls_PhanQuyen_Module.getDataTable_Where("TenModule = 'Kho'", ""), "TenModule"));
        Assert.Equal("Kế toán", Cls_PhanQuyen_Module.getDataTable_My(1).Rows[0]["TenModule"]);

        Assert.True(new Cls_PhanQuyen_Module { ID_Module = 1 }.Exits_Key());
        // doUpdate_KEY takes the old and new keys as strings even though ID_Module is numeric;
        // renaming 2 to 9 updates one row.
        Assert.Equal(1, Cls_PhanQuyen_Module.doUpdate_KEY("2", "9"));
        Assert.False(Cls_PhanQuyen_Module.Exits_Key(2));
        Assert.True(Cls_PhanQuyen_Module.Exits_Key(9));
    }
}
