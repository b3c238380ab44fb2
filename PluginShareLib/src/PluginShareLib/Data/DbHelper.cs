/*
 * Builds the connection string for a per-user SQLite database file, whose folder under the
 * application base directory is created if missing, with a password read from a native export into
 * a buffer.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PluginShareLib.Data
{
    class DbHelper
    {
        /// <summary>
        /// The native function takes a numeric id and writes an ANSI string into the caller's
        /// StringBuilder, using the cdecl convention.
        /// </summary>
        [DllImport("DraraLinProtect.dll", EntryPoint = "GetPwd", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void Getpwd(int id, StringBuilder sb);

        /// <summary>  
        /// 返回数据库连接字符串 
        /// </summary>  
        /// <param name="user">用户名</param>
        /// <returns></returns> 
        public static string GetConnectionString(string user)
        {
            var dbPath = Path.Combine(BuildUserDataFolder(user), "pdatav6.db");

            // Id 0 selects the password used for this database.
            var passowrd = GetDbPwd(0);
            var str = string.Format("Data Source={0};Version=3;Password={1};", dbPath, passowrd);
            return str;
        }

        public static string GetDbPwd(int id)
        {
            // The 512-character capacity is the buffer the native call writes into.
            StringBuilder sb = new StringBuilder(512);
            Getpwd(id, sb);
            return sb.ToString();
        }

        private static string BuildUserDataFolder(string user)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataFolder");
            string folderPath = Path.Combine(root, user);
            // Each folder is created only when absent, so repeated calls reuse the existing
            // folder.
            if (!Directory.Exists(root))
            {
                Directory.CreateDirectory(root);
            }
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }
    }
}
