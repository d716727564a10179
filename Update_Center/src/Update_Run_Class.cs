using LorroRen;
using GCC_Main_COMM_Fun;
using HTTP_LIB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Update_Center
{
    /// <summary>
    /// The steps of an update that need no UI: reading the lists GCC hands over, downloading an
    /// item and running what was downloaded.
    /// </summary>
    public static class Update_Run_Class
    {
        /// <summary>
        /// Installer exit code for "done, restart needed" (ERROR_SUCCESS_REBOOT_REQUIRED).
        /// </summary>
        const int EXIT_REBOOT_REQUIRED = 3010;

        /// <summary>
        /// GCC writes each list with Json_Fun. A missing key, an empty string or text that does
        /// not parse gives an empty list.
        /// </summary>
        public static List<UpdateItemInfo> Get_Update_List(Dictionary<string, string> Ext_Desp, string Key)
        {
            List<UpdateItemInfo> Result = null;
            string Json_Str;
            if (Ext_Desp != null && Ext_Desp.TryGetValue(Key, out Json_Str) && !string.IsNullOrEmpty(Json_Str))
            {
                Result = Json_Fun.From_Json_String(Json_Str, typeof(List<UpdateItemInfo>)) as List<UpdateItemInfo>;
            }
            return Result ?? new List<UpdateItemInfo>();
        }

        /// <summary>
        /// Downloads the item's Link into LIB\Download under the run folder, keeping the file name
        /// of the link. Returns the file path, or "" when the download fails.
        /// </summary>
        public static string Download_Item(UpdateItemInfo Item)
        {
            string File_Path = "";
            try
            {
                string Folder = Path.Combine(Tool_Fun.Get_Current_Run_Path(), "LIB", "Download");
                Directory.CreateDirectory(Folder);
                File_Path = Path.Combine(Folder, Path.GetFileName(new Uri(Item.Link).LocalPath));
                if (HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Item.Link, File_Path) <= 0)
                {
                    Log_Fun.Save_to_Log("Download_Item Fail", Item.Link);
                    File_Path = "";
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Download_Item", ex.Message);
                File_Path = "";
            }
            return File_Path;
        }

        /// <summary>
        /// Run_Flag as Row_List_UI.Get_Run_Flag gives it. 0: the file is opened and waited for.
        /// 1: GCC's own setup, which replaces the running program, so it is only started. 2: an
        /// OS patch package, installed by wusa without restarting. True when the program was
        /// started (flag 1) or ended with success.
        /// </summary>
        public static bool Run_Item(string File_Path, int Run_Flag)
        {
            bool Result = false;
            try
            {
                Process Setup_Process;
                if (Run_Flag == 2)
                {
                    Setup_Process = Process.Start("wusa.exe", "\"" + File_Path + "\" /quiet /norestart");
                }
                else
                {
                    Setup_Process = Process.Start(new ProcessStartInfo(File_Path) { UseShellExecute = true });
                }
                if (Setup_Process == null || Run_Flag == 1)
                {
                    // Started through a handler that was already running, or not waited for.
                    Result = true;
                }
                else
                {
                    Setup_Process.WaitForExit();
                    Result = (Setup_Process.ExitCode == 0) || (Setup_Process.ExitCode == EXIT_REBOOT_REQUIRED);
                    Log_Fun.Save_to_Log("Run_Item", File_Path + " exit code " + Setup_Process.ExitCode.ToString());
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Run_Item", ex.Message + ":" + File_Path);
            }
            return Result;
        }
    }
}
