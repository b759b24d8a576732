/*
 * Tests the user table, whose rows carry UserName, HoTen, a string value and the NhomSuDung group
 * number. The first test makes a grid save with inserts, a username change and a delete. The
 * second covers the duplicate check in Controller_PhanQuyen_User.doCHECK. The third covers the
 * static counting, group filtering, hiding and renaming helpers of Cls_PhanQuyen_User.
 */
using System;
using System.Data;
using Library.Business;
using Library.Controller;
using Xunit;

public class NguoiDungTests : CoSoDuLieuTrong
{
    [Fact]
    public void LuoiNguoiDung_ThemSuaXoa_LuuVaoBang()
    {
        DataTable luoi = Cls_PhanQuyen_User.getDataTable_NULL();
        luoi.Rows.Add("an", "Nguyễn Văn An", "1", 2);
        luoi.Rows.Add("binh", "Trần Bình", "2", 2);
        Controller_PhanQuyen_User.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_User.doSAVE(luoi));

        luoi = Cls_PhanQuyen_User.getDataTable_My();
        luoi.Rows[0]["UserName"] = "an2"; // sửa cả khóa: lưu phải tìm theo tên cũ
        luoi.Rows[0]["HoTen"] = "Nguyễn An";
        luoi.Rows[1].Delete();
        Controller_PhanQuyen_User.doCHECK(luoi);
        Assert.True(Controller_PhanQuyen_User.doSAVE(luoi));

        // The reloaded table has no edits, so the following doSAVE has nothing to write and
        // returns false.
        DataTable luu = Cls_PhanQuyen_User.getDataTable_My();
        Assert.Equal(new object[] { "an2" }, Cot(luu, "UserName"));
        Assert.Equal("Nguyễn An", luu.Rows[0]["HoTen"]);
        Assert.False(Controller_PhanQuyen_User.doSAVE(luu)); // không có thay đổi
    }

    [Fact]
    public void KiemTra_DongXoaDungTruoc_VanTuChoiTenDaCo()
    {
        ThemNguoiDung("an", "An", "1", 2);
        ThemNguoiDung("binh", "Bình", "2", 2);
        DataTable luoi = Cls_PhanQuyen_User.getDataTable_My();
        // The deleted "an" row stays in the grid in Deleted state and comes first. The new "binh"
        // row still clashes with the stored "binh", and doCHECK still throws.
        luoi.Rows[0].Delete();
        luoi.Rows.Add("binh", "Bình khác", "3", 2);

        Exception loi = Assert.Throws<Exception>(() => Controller_PhanQuyen_User.doCHECK(luoi));
        Assert.Equal(Controller_Common.ThongBaoNhapBiTrung("UserName", "binh"), loi.Message);
    }

    [Fact]
    public void CacHamKhac_DemLocAnVaDoiKhoa()
    {
        ThemNguoiDung("an", "An", "1", 2);
        ThemNguoiDung("binh", "Bình", "2", 2);
        ThemNguoiDung("cuong", "Cường", "3", 3);
        // After "an" is hidden, countRows(false) counts the two visible users, binh and cuong. In
        // group 2 one user is visible (binh) and two exist in all.
        Assert.Equal(1, new Cls_PhanQuyen_User { UserName_find = "an", Hidden = true }.doUpdateHidden());

        Assert.Equal(1, Cls_PhanQuyen_User.countRows(true));
        Assert.Equal(2, Cls_PhanQuyen_User.countRows(false));
        Assert.Equal(1, Cls_PhanQuyen_User.countByNhomSuDung(2, false));
        // Without the flag, getDataTable_With_NhomSuDung returns both hidden and visible members
        // of the group.
        Assert.Equal(new object[] { "binh" }, Cot(Cls_PhanQuyen_User.getDataTable_With_NhomSuDung(2, false), "UserName"));
        Assert.Equal(new object[] { "an", "binh" }, Cot(Cls_PhanQuyen_User.getDataTable_With_NhomSuDung(2), "UserName"));
        Assert.Equal(new object[] { "an" }, Cot(Cls_PhanQuyen_User.getDataTable_Hidden(true), "UserName"));
        Assert.Equal(new object[] { "an", "binh", "cuong" }, Cot(Cls_PhanQuyen_User.getDataTable_My_Key(), "UserName"));
        // The second argument sets the order, here UserName descending, which gives binh before
        // an.
        Assert.Equal(new object[] { "binh", "an" }, Cot(Cls_PhanQuyen_User.getDataTable_Where("NhomSuDung = 2", "UserName DESC"), "UserName"));
        // The clause passed to getDataTable_Time brings its own leading space and WHERE keyword.
        Assert.Equal(new object[] { "cuong" }, Cot(Cls_PhanQuyen_User.getDataTable_Time(" WHERE NhomSuDung = 3"), "UserName"));

        Assert.True(new Cls_PhanQuyen_User { UserName = "cuong" }.Exits_Key());
        // The renamed row keeps its other values, as the HoTen lookup under cuong2 shows.
        Assert.Equal(1, Cls_PhanQuyen_User.doUpdate_KEY("cuong", "cuong2"));
        Assert.False(Cls_PhanQuyen_User.Exits_Key("cuong"));
        Assert.Equal("Cường", Cls_PhanQuyen_User.getDataTable_My("cuong2").Rows[0]["HoTen"]);
    }
}
