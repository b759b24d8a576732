/*
 * Checks login and password change against a group 5 user "an" (password 123) and an
 * administrator, both seeded by the base class. Each step goes through BaoMat's static user name
 * and password, so every assertion depends on the most recent DangNhap call.
 */
using Library.Business;
using RenviRex;
using Xunit;

public class BaoMatTests : CoSoDuLieuTrong
{
    public BaoMatTests()
    {
        ThemQuanTriVaKeToan();
    }

    [Fact]
    public void DangNhap_DungCap_NapThongTinNguoiDung()
    {
        Assert.True(DangNhap("an", "123"));
        Assert.Equal(5, BaoMat.NhomSuDung);
        Assert.Equal("Kế toán", BaoMat.MoTaNhomSuDung);
        Assert.Equal("Xin chào: Nguyễn Văn An", BaoMat.Get_CauXinChao());
        Assert.False(BaoMat.IsAdministrator());

        Assert.True(DangNhap("administrator", "admin"));
        Assert.True(BaoMat.IsAdministrator());
    }

    [Fact]
    public void DangNhap_ThieuHoacSai_TuChoi()
    {
        Assert.False(DangNhap("", "123"));
        Assert.False(DangNhap("an", null));
        Assert.False(DangNhap("an", "1234"));
        Assert.False(DangNhap("binh", "123"));
    }

    [Fact]
    public void DoiMatKhau_HopLe_LuuMatKhauMoi()
    {
        Assert.True(DangNhap("an", "123"));
        bool ketQua = false;

        // The new password is typed with surrounding spaces but must be stored as 456, so
        // ChangePassword has to trim it before saving. Exactly one message box, the success
        // notice, must appear.
        Assert.Equal(1, DongHopThongBao(() => ketQua = BaoMat.ChangePassword("123", " 456 ", "456"))); // báo thành công
        Assert.True(ketQua);
        Assert.Equal("456", Cls_PhanQuyen_User.getDataTable_My("an").Rows[0]["Password"]);
        Assert.True(DangNhap("an", "456"));
    }

    [Fact]
    public void DoiMatKhau_SaiQuyTac_CanhBaoVaGiuMatKhauCu()
    {
        Assert.True(DangNhap("an", "123"));
        // Three cases: an empty new password, a wrong old password, and a retyped password that
        // does not match. Each must show exactly one warning box and return false.
        foreach (var (cu, moi, nhapLai) in new[] { ("123", "", ""), ("12", "456", "456"), ("123", "456", "457") })
        {
            bool ketQua = true;
            Assert.Equal(1, DongHopThongBao(() => ketQua = BaoMat.ChangePassword(cu, moi, nhapLai)));
            Assert.False(ketQua);
        }
        Assert.Equal("123", Cls_PhanQuyen_User.getDataTable_My("an").Rows[0]["Password"]);
    }
}
