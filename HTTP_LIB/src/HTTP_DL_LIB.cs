using System;
using System.IO;
using System.Net;

namespace HTTP_LIB
{
    public class HTTP_DL_LIB
    {
        public struct DL_Status_str
        {
        }
        public delegate void DLProgressChange(DL_Status_str Status);
        public delegate void DLCompleted(DL_Status_str Status);

        private DLProgressChange Progress_CallBack;
        private DLCompleted Completed_CallBack;

        public HTTP_DL_LIB(DLProgressChange Progress_CallBack, DLCompleted Completed_CallBack)
        {
            this.Progress_CallBack = Progress_CallBack;
            this.Completed_CallBack = Completed_CallBack;
        }

        /// <summary>
        /// GET URL into Tar_File (its folder is created when missing). Returns 1 when the whole
        /// body was written, 0 when the request or the write fails.
        /// </summary>
        public static int Get_File_By_HTTP_Request_2(string URL, string Tar_File)
        {
            int Result = 0;
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(URL);
                using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
                using (Stream Body = Response.GetResponseStream())
                {
                    string Folder = Path.GetDirectoryName(Tar_File);
                    if (!string.IsNullOrEmpty(Folder))
                    {
                        Directory.CreateDirectory(Folder);
                    }
                    using (FileStream File_Stream = new FileStream(Tar_File, FileMode.Create, FileAccess.Write))
                    {
                        Body.CopyTo(File_Stream);
                    }
                }
                Result = 1;
            }
            catch (Exception)
            {
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// HEAD request. File_Size is the Content-Length, 0 on failure or when the server sends
        /// none. Last_Modified is the response's last-modified time ("" on failure).
        /// </summary>
        public static void Get_File_Header_VIA_HTTP(string URL, out int File_Size, out string Last_Modified)
        {
            File_Size = 0;
            Last_Modified = "";
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(URL);
                Request.Method = "HEAD";
                using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
                {
                    if (Response.ContentLength > 0)
                    {
                        File_Size = (int)Response.ContentLength;
                    }
                    Last_Modified = Response.LastModified.ToUniversalTime().ToString("R");
                }
            }
            catch (Exception)
            {
                File_Size = 0;
                Last_Modified = "";
            }
        }
    }
}
