using System;
using System.IO;

namespace UIEffect
{
    public static class LogFile
    {
        public static string m_logfile;

        /// <summary>
        /// Appends one time-stamped line to m_logfile. The callers always pass false for Flag, which
        /// changes nothing. A log that cannot be written (no path set, folder read-only) is skipped.
        /// </summary>
        public static void wrLog(string Message, bool Flag)
        {
            try
            {
                File.AppendAllText(m_logfile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + Message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
