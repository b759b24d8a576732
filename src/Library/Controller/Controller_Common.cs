namespace Library.Controller
{
    /// <summary>
    /// Thông báo dùng chung cho các Controller
    /// </summary>
    public class Controller_Common
    {
        /// <summary>
        /// Thông báo giá trị nhập của trường đã tồn tại
        /// </summary>
        public static string ThongBaoNhapBiTrung(string field, string value)
        {
            return "Giá trị [" + value + "] của trường [" + field + "] đã tồn tại, xin vui lòng nhập giá trị khác !";
        }
    }
}
