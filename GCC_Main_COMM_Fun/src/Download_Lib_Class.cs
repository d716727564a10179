using HTTP_LIB;

namespace GCC_Main_COMM_Fun
{
    public static class Download_Lib_Class
    {
        // Value under HKCU\SOFTWARE\GCC that points the downloads at another server (base URL ending in "/").
        public const string DL_Server_Key_Name = "DL_Server_Addr";
        private const string Default_DL_Server_Addr = "https://mb.download.vendor.example/FileList/Swhttp/LiveUpdate4/";

        /// <summary>
        /// The download base URL, ending in "/".
        /// </summary>
        public static string Get_DL_Server_Addr()
        {
            return Tool_Fun.Get_From_Key(DL_Server_Key_Name, Default_DL_Server_Addr);
        }

        /// <summary>
        /// HEAD request: returns the file size (0 when unreachable); Header is the last-modified
        /// time, "" when unreachable.
        /// </summary>
        public static int Check_WEB_Exists(string URL, out string Header)
        {
            int File_Size = 0;
            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(URL, out File_Size, out Header);
            return File_Size;
        }
    }
}
