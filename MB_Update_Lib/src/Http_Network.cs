using HTTP_LIB;

namespace MB_Update_Lib
{
    public class Http_Network
    {
        public HTTP_DL_LIB DL_Object;

        /// <summary>
        /// Check BDR file exist in HTTP server 
        /// </summary>
        public int Check_WEB_Exists(string URL,out string mFHeader)
        {
            int temFsize = 0;
            // Returns the size reported in the file header, not a flag; callers read existence
            // from it.
            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(URL, out temFsize, out mFHeader);
            return temFsize;
        }

        /// <summary>
        /// Direct Download Http file
        /// </summary>
        public int DL_FILE_Direct(string URL, string Tar_File)
        {
            int iRet;
            // Static call, so it works without Ini_DL_Obj having run.
            iRet = HTTP_DL_LIB.Get_File_By_HTTP_Request_2(URL, Tar_File);
            return iRet;
        }


        /// <summary>
        /// DL_Object stays null until this runs.
        /// </summary>
        public void Ini_DL_Obj()
        {
            DL_Object = new HTTP_DL_LIB(new HTTP_DL_LIB.DLProgressChange(mDLProgressCallBack), new HTTP_DL_LIB.DLCompleted(mDLCompletedCallBack));
        }


        // Download progress change callback.
        private void mDLProgressCallBack(HTTP_DL_LIB.DL_Status_str Status)
        {
        }
        // Download Complete Callback
        private void mDLCompletedCallBack(HTTP_DL_LIB.DL_Status_str Status)
        {

        }


    }
}
