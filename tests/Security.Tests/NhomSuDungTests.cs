/*
 * Tests the user-group table, where each row holds a position STT, the group number NhomSuDung and
 * a description MoTa. The first test saves groups out of position order, changes a group number
 * and deletes a group. It then reads positions back through getMaxSTT and getIdBySTT. The second
 * test checks the hide, count, filter and rename helpers.
 */
using System.Data;
using Library.Business;
using Library.Controller;
using Xunit;

public class NhomSuDungTests : CoSoDuLieuTrong
{
    [Fact]
    public void LuoiNhom_ThemSuaXoa_VaViTri()
    {
        Assert.Equal(0, Cls_PhanQuyen_NhomSuDung.getMaxSTT()); // bảng trống
        DataTable luoi = Cls_PhanQuyen_NhomSuDung.getDataTable_NULL();
        // Groups 5, 1 and 7 get positions 2, 1 and 3. The reload is sorted by position, which
        // gives 1, 5, 7.
        luoi.Rows.Add(2, 5, "Kế toán");
        luoi.Rows.Add(1, 1, "Quản trị");
        luoi.Rows.Add(3, 7, "Kho");
        Controller_PhanQuyen_NhomSuDung.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_NhomSuDung.doSAVE(luoi));

        luoi = Cls_PhanQuyen_NhomSuDung.getDataTable_My();
        Assert.Equal(new object[] { 1, 5, 7 }, Cot(luoi, "NhomSuDung")); // theo STT
        luoi.Rows[1]["NhomSuDung"] = 6; // sửa cả khóa: lưu phải tìm theo nhóm cũ
        luoi.Rows[1]["MoTa"] = "Kế toán trưởng";
        // Group 7, at position 3, is deleted, and group 6 keeps position 2, so the highest
        // position becomes 2.
        luoi.Rows[2].Delete();
        Controller_PhanQuyen_NhomSuDung.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_NhomSuDung.doSAVE(luoi));

        Assert.Equal(new object[] { 1, 6 }, Cot(Cls_PhanQuyen_NhomSuDung.getDataTable_My(), "NhomSuDung"));
        Assert.Equal("Kế toán trưởng", Cls_PhanQuyen_NhomSuDung.getDataTable_My(6).Rows[0]["MoTa"]);
        Assert.Equal(2, Cls_PhanQuyen_NhomSuDung.getMaxSTT());
        // getIdBySTT returns the group number as text, and an empty string for a position that no
        // row holds.
        Assert.Equal("6", Cls_PhanQuyen_NhomSuDung.getIdBySTT(2));
        Assert.Equal("", Cls_PhanQuyen_NhomSuDung.getIdBySTT(3));
    }

    [Fact]
    public void CacHamKhac_DemLocAnVaDoiKhoa()
    {
        ThemNhom(1, 1, "Quản trị");
        ThemNhom(2, 5, "Kế toán");
        Assert.Equal(1, new Cls_PhanQuyen_NhomSuDung { NhomSuDung_find = 5, Hidden = true }.doUpdateHidden());

        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung.countRows(true));
        Assert.Equal(new object[] { 5 }, Cot(Cls_PhanQuyen_NhomSuDung.getDataTable_Hidden(true), "NhomSuDung"));
        Assert.Equal(new object[] { 1, 5 }, Cot(Cls_PhanQuyen_NhomSuDung.getDataTable_My_Key(), "NhomSuDung"));
        // An empty filter returns every row, and ordering by STT DESC puts group 5 (position 2)
        // first.
        Assert.Equal(new object[] { 5, 1 }, Cot(Cls_PhanQuyen_NhomSuDung.getDataTable_Where("", "STT DESC"), "NhomSuDung"));
        Assert.Equal(new object[] { "Kế toán" }, Cot(Cls_PhanQuyen_NhomSuDung.getDataTable_Time(" WHERE STT = 2"), "MoTa"));

        Assert.True(new Cls_PhanQuyen_NhomSuDung { NhomSuDung = 1 }.Exits_Key());
        // Keys are passed to doUpdate_KEY as strings but checked as integers with Exits_Key.
        Assert.Equal(1, Cls_PhanQuyen_NhomSuDung.doUpdate_KEY("5", "8"));
        Assert.False(Cls_PhanQuyen_NhomSuDung.Exits_Key(5));
        Assert.True(Cls_PhanQuyen_NhomSuDung.Exits_Key(8));
    }
}
