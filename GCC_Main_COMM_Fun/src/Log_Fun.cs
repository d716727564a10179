using System;
using System.IO;

namespace GCC_Main_COMM_Fun
{
    public static class Log_Fun
    {
        private static readonly object Log_Lock = new object();
        private static readonly string Log_File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GCC_Log.txt");

        /// <summary>
        /// Appends "time Tag Message" to GCC_Log.txt beside the exe. One writer at a time; a
        /// failed write is dropped, never thrown.
        /// </summary>
        public static void Save_to_Log(string Tag, string Message)
        {
            try
            {
                lock (Log_Lock)
                {
                    File.AppendAllText(Log_File, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Tag + " " + Message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
