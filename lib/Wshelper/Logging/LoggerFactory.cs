/*
 * Writes timestamped log lines to a per-day file in a log folder under the application's base
 * directory. LoggerFactory.CreateLog hands out a new Logger on each call, but every instance
 * funnels into the static Write, which serializes appends through one shared lock.
 */
using System;
using System.IO;

namespace Wshelper.Logging
{
    public static class LoggerFactory
    {
        public static Logger CreateLog()
        {
            return new Logger();
        }
    }

    /// <summary>
    /// Appends entries to log/yyyyMMdd.log under the site's folder.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// The lock is static, so separate Logger instances from CreateLog still exclude each
        /// other, and lines from concurrent requests do not interleave in the file.
        /// </summary>
        private static readonly object _lock = new object();

        public void Error(string source, Exception ex)
        {
            Write("ERROR", source + ": " + ex);
        }

        public void Error(string source, string message)
        {
            Write("ERROR", source + ": " + message);
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Perf(DateTime start, string message)
        {
            Write("PERF", message + " " + (DateTime.Now - start).TotalMilliseconds + "ms");
        }

        private static void Write(string level, string text)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
            lock (_lock)
            {
                // CreateDirectory returns without error when the folder already exists, so each
                // write can call it.
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + text + Environment.NewLine);
            }
        }
    }
}
