/*
 * Every overload ends in the string-detail overload, which builds one entry and appends it to the
 * log file.
 */
using System;
using System.IO;

namespace DraraLin.Infrastructure
{
    /// <summary>
    /// Appends dated entries to log.txt in the program's folder.
    /// </summary>
    public static class LogWriter
    {
        private static readonly object _lock = new object();

        public static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"); }
        }

        public static void WriteTextToLogFile(string message)
        {
            // The cast selects the string overload; a bare null would match both the string and
            // the Exception overloads and not compile.
            WriteTextToLogFile(message, (string)null);
        }

        public static void WriteTextToLogFile(string message, Exception ex)
        {
            WriteTextToLogFile(message, ex?.ToString());
        }

        public static void WriteTextToLogFile(string message, string detail)
        {
            // The detail, when present, starts on its own line after the message, and every entry
            // ends with a newline, so entries never run together.
            var entry = string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}{2}{3}", DateTime.Now, message,
                string.IsNullOrEmpty(detail) ? "" : Environment.NewLine + detail, Environment.NewLine);
            // The lock keeps appends from this process's threads from overlapping; it does not
            // coordinate with other processes writing the same file.
            lock (_lock)
            {
                File.AppendAllText(LogFile, entry);
            }
        }
    }
}
