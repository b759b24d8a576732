using System.Configuration;
using System.Data.SqlClient;

namespace LibraryConnectDB
{
    /// <summary>
    /// Kết nối đến cơ sở dữ liệu, theo chuỗi kết nối "LibraryConnectDB" trong tệp cấu hình của chương trình gọi thư viện
    /// </summary>
    public class AccessDB
    {
        public const string str_TenChuoiKetNoi = "LibraryConnectDB";

        /// <summary>
        /// Một kết nối mới, chưa mở
        /// </summary>
        public SqlConnection Conn
        {
            get { return new SqlConnection(ConfigurationManager.ConnectionStrings[str_TenChuoiKetNoi].ConnectionString); }
        }
    }
}
