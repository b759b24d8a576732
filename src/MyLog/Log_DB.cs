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
        /// Thêm một dòng: thời điểm, tên bảng, nội dung lỗi (nội dung nhiều dòng được nối lại thành một dòng)
        /// </summary>
        public void setLog(string table, string message)
        {
            string duongDan = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, str_TenTepNhatKy);
            string noiDung = string.Join(" ", message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            File.AppendAllText(duongDan, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + table + "\t" + noiDung + Environment.NewLine);
        }
    }
}
