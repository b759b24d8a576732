using System;
using System.IO;

namespace MyLog
{
    /// <summary>
    /// Ghi nhật ký lỗi cơ sở dữ liệu vào tệp văn bản trong thư mục của chương trình
    /// </summary>
    public class Log_DB
    {
        public const string str_TenTepNhatKy = "Log_DB.txt";

        /// <summary>
        /// Thêm một dòng: thời điểm, tên bảng, nội dung lỗi
        /// </summary>
        public void setLog(string table, string message)
        {
            string duongDan = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, str_TenTepNhatKy);
            File.AppendAllText(duongDan, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + table + "\t" + message + Environment.NewLine);
        }
    }
}
