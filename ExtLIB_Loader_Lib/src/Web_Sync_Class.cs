/*
 * Checks a download server for newer versions of a set of libraries and reports the result to a
 * listener. Start_Web_Sync takes its list of class names as an untyped argument and downloads an
 * index file whose lines are JSON entries mapping class names to library folders.
 * Create_Update_List and Get_Update_Info_Json_String then fetch each listed library's INI
 * descriptor and read it with ReadIni2. They confirm the installer's size on the server with a
 * header request and compare versions with Check_Version. Results collect in the public
 * Update_List and reach UI_Event subscribers as JSON strings inside one capability descriptor.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HTTP_LIB;
using System.Runtime.InteropServices;
using System.IO;

namespace ExtLIB_Loader_Lib
{
    public class Web_Sync_Class
    {
        /// <summary>
        /// Entries parsed from the server's index file, at most one per Class_name, because the
        /// first line seen for a name wins; rebuilt at the start of every Start_Web_Sync.
        /// </summary>
        List<Download_Lib_Map_Class> Map_Obj = new List<Download_Lib_Map_Class>();
        /// <summary>
        /// Class names to check, replaced by the argument of each Start_Web_Sync call; only names
        /// that also have an entry in Map_Obj are looked up on the server.
        /// </summary>
        List<string> Lib_Class_List = new List<string>();
        /// <summary>
        /// True once the index file has downloaded; set back to false if any index line fails to
        /// parse or the run throws, so a false value can still come with a partial update list.
        /// </summary>
        public bool Web_Sync_OK;
        /// <summary>
        /// Libraries whose server version is strictly newer than the installed one; cleared at the
        /// start of each run and filled by Get_Update_Info_Json_String through its ref parameter.
        /// </summary>
        public List<UpdateItemInfo> Update_List = new List<UpdateItemInfo>();
        /// <summary>
        /// Filled by ReadIni2 from a per-library INI; a default instance, with Name null, means the
        /// file was missing or lacked a required key.
        /// </summary>
        public struct VerInfo
        {
            public string Name;                    // get from AP.ini Info\ApName
            public string folder;
            public string icon_path;
            public string ver;                     // get from AP.ini Info\Ver
            public string Desc;                    // get from AP.ini Info\DisplayName
            public Dictionary<string, string> dicDesc; // get from AP.ini Description section, one entry per language
            public long size;                      // get from AP.ini Info\Size
            public DateTime dt;                    // get from AP.ini Info\Date
            public int minor;
            public int ApNum;                      // get from AP.ini Info\ApNum
        }
        /// <summary>
        /// Win32 INI readers: GetPrivateProfileString copies the value into retVal, truncated to
        /// fit size characters including the terminator, and copies def when the key is absent.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(String section, String key, int def, String filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool WritePrivateProfileString(String section, String key, String val, String filePath);
        /// <summary>
        /// Raised once per Start_Web_Sync call, with an empty list when the index download or the
        /// run fails.
        /// </summary>
        public event IXTELIO_Capability_Event_delegate UI_Event;
        /// <summary>
        /// Runs the whole sync in one call; Thread_Args must be a List&lt;string&gt; of class
        /// names.
        /// </summary>
        public void Start_Web_Sync(Object Thread_Args)
        {
            try
            {
                Update_List.Clear();
                // A wrong argument type throws here and lands in the outer catch, which still
                // raises UI_Event with an empty list.
                Lib_Class_List = (List<string>)Thread_Args;
                Web_Sync_OK = false;
                Log_Fun.Save_to_Log("[MSG 007]", "Start_Web_Sync:Get lib info from WEB");
                string VERSION_INI = AppDomain.CurrentDomain.BaseDirectory + "LIB\\" + "ver2.ini";
                // Only a positive result counts as a successful download; the file is saved as
                // ver2.ini in the LIB folder under the application directory.
                int version_ready = HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Download_Lib_Class.Get_DL_Server_Addr() + "/GCC/ver2.ini", VERSION_INI);
                Map_Obj = new List<Download_Lib_Map_Class>();
                if (version_ready > 0)
                {
                    Web_Sync_OK = true;
                    // Each line is one JSON object; a line that throws is logged, clears
                    // Web_Sync_OK and is skipped, while the remaining lines are still read.
                    foreach (string line in System.IO.File.ReadLines(VERSION_INI))
                    {
                        try
                        {
                            Download_Lib_Map_Class Temp_Obj = Json_Fun.From_Json_String(line, typeof(Download_Lib_Map_Class)) as Download_Lib_Map_Class;
                            Log_Fun.Save_to_Log("[MSG 007]", "Start_Web_Sync:Get Download_Lib_Map_Class from Json string " + line);
                            if (Temp_Obj != null)
                            {
                                // Keeps the first entry for each Class_name, using an
                                // ordinal-style CompareTo match, and drops later duplicates.
                                if (Map_Obj.FindIndex(X => X.Class_name.CompareTo(Temp_Obj.Class_name) == 0) == -1)
                                {
                                    Map_Obj.Add(Temp_Obj);
                                }
                            }
                        }
                        catch (Exception ex0)
                        {
                            Web_Sync_OK = false;
                            Log_Fun.Save_to_Log("Start_Web_Sync", ex0.Message);
                        }
                    }
                    // Create_Update_List returns null if building the descriptor throws, and that
                    // null is passed on to subscribers as is.
                    List<Device_Capability_Desp> Dev_Cap_Desps = Create_Update_List();
                    if (UI_Event != null) { UI_Event(Dev_Cap_Desps); }
                }
                else
                {
                    Web_Sync_OK = false;
                    Log_Fun.Save_to_Log("Start_Web_Sync Fail", "Download ver2.ini fail");
                    if (UI_Event != null) { UI_Event(new List<Device_Capability_Desp>()); }
                }
            }
            catch (Exception ex)
            {
                Web_Sync_OK = false;
                Log_Fun.Save_to_Log("Start_Web_Sync", ex.Message);
                if (UI_Event != null) { UI_Event(new List<Device_Capability_Desp>()); }
            }
        }
        /// <summary>
        /// Wraps the update results in one descriptor marked as an update capability for device ID
        /// 0; its Ext_Desp carries the two JSON keys built by Get_Update_Info_Json_String.
        /// </summary>
        private List<Device_Capability_Desp> Create_Update_List()
        {
            List<Device_Capability_Desp> Dev_Cap_Desps = new List<Device_Capability_Desp>();
            Device_Capability_Desp Dev_cap_Temp = new Device_Capability_Desp();
            try
            {
                Dev_cap_Temp.Support_Flag = (int)Capability_Keys.Cap_Update;
                Dev_cap_Temp.Device_Category_ID = (int)Category_ID_Enum.GCC;
                Dev_cap_Temp.Device_ID = 0;
                Dev_cap_Temp.Device_Desp_Name = "LIB Update";
                Dev_cap_Temp.Ext_Desp = new Dictionary<string, string>();
                Dev_cap_Temp.Ext_Desp = Get_Update_Info_Json_String(ref Update_List);
                Dev_Cap_Desps.Add(Dev_cap_Temp);
            }
            catch (Exception ex)
            {
                Dev_Cap_Desps = null;
                Log_Fun.Save_to_Log("", ex.Message);
            }
            return Dev_Cap_Desps;
        }
        /// <summary>
        /// For each requested class name with an index entry, verifies the library's server
        /// descriptor and installer, then returns a dictionary with two keys: Update_List holds
        /// only newer libraries, and Update_List_UpToDate holds every verified one.
        /// </summary>
        private Dictionary<string, string> Get_Update_Info_Json_String(ref List<UpdateItemInfo> Update_List)
        {
            Dictionary<string, string> Local_Status = new Dictionary<string, string>();
            try
            {
                string DL_SERVER_ADDR = Download_Lib_Class.Get_DL_Server_Addr();
                string Local_Ver_2_Path = "";
                string Local_Ver_2_URL = "";
                int Download_LIB_Ver_Size;
                string Check_Str = "";
                List<UpdateItemInfo> Update_UpToDate_List = new List<UpdateItemInfo>();
                foreach (string Lib_Class_Name in Lib_Class_List)
                {
                    Log_Fun.Save_to_Log("Get_Update_Info_Json_String() ", Lib_Class_Name);
                    // A class name with no index entry is only logged and skipped.
                    Download_Lib_Map_Class Temp_obj = Map_Obj.Find(X => X.Class_name.CompareTo(Lib_Class_Name) == 0);
                    if(Temp_obj != null)
                    {
                        Local_Ver_2_URL = DL_SERVER_ADDR + "GCC/" + Temp_obj.LIB + "/ver2.ini";
                        // The descriptor is cached per class under LIB\Download, named after
                        // Class_name rather than the LIB folder.
                        Local_Ver_2_Path = AppDomain.CurrentDomain.BaseDirectory + "LIB\\Download\\" + Temp_obj.Class_name + "_ver2.ini";
                        // Here any non-zero result is treated as a successful download.
                        if (HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Local_Ver_2_URL, Local_Ver_2_Path) != 0)
                        {
                            VerInfo LIB_Info = ReadIni2(Local_Ver_2_Path);
                            // A non-null Name means ReadIni2 read the file to the end, so dicDesc
                            // holds every language key, including the eng entry used below; the
                            // ApName must also match the index entry's LIB folder.
                            if (LIB_Info.Name != null && LIB_Info.Name.CompareTo(Temp_obj.LIB) == 0)
                            {
                                Check_Str = DL_SERVER_ADDR + "GCC/" + Temp_obj.LIB + "/" + Temp_obj.LIB + "_" + LIB_Info.ver + ".exe";
                                HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Check_Str, out Download_LIB_Ver_Size, out string LastModified);
                                // The installer is accepted only if the server reports a non-zero
                                // size equal to Info\Size; because that size matched an int, the
                                // int cast on the next line loses nothing.
                                if (Download_LIB_Ver_Size != 0 && Download_LIB_Ver_Size == LIB_Info.size)
                                {
                                    UpdateItemInfo UpVer = new UpdateItemInfo();
                                    UpVer.FileSize = Get_Size_Str((int)LIB_Info.size);
                                    UpVer.GroupName = UpdateGroup.Bios;
                                    UpVer.isSelected = true;
                                    UpVer.ItemDescription = new DetailInformation();
                                    UpVer.ItemDescription.Category = UpdateType.LinuxBios;
                                    UpVer.ItemDescription.Descriptions = LIB_Info.dicDesc["eng"];
                                    UpVer.ItemDescription.FileSize = LIB_Info.size.ToString();
                                    UpVer.ItemDescription.ProductType = Category_ID_Enum.MB;
                                    UpVer.ItemDescription.ReleasedDate = LIB_Info.dt.ToShortDateString();
                                    UpVer.ItemDescription.Version = LIB_Info.ver;
                                    UpVer.ItemType = UpdateType.LinuxBios;
                                    UpVer.Link = Check_Str;
                                    UpVer.Name = LIB_Info.Desc;
                                    UpVer.NewVersion = LIB_Info.ver;
                                    UpVer.Product = Category_ID_Enum.MB;
                                    UpVer.RequireRestart = false;
                                    // Installed version of the library; Check_Version treats N/A
                                    // here as older than a version with more than one part.
                                    UpVer.Version = GCC_Lib_Loader_Class.Get_Ext_WIN32_LIB_Current_Version(Temp_obj.LIB);
                                    // Only a strictly newer server version is queued for update,
                                    // while every verified library goes into the up-to-date list
                                    // either way.
                                    if (Check_Version(UpVer.NewVersion, UpVer.Version))
                                    {
                                        Update_List.Add(UpVer);
                                    }
                                    Update_UpToDate_List.Add(UpVer);
                                    Log_Fun.Save_to_Log("Get_Update_Info_Json_String() OK ", "Installed Lib:" + Temp_obj.LIB + " CurrentVersion:" + UpVer.Version + " WebVersion:" + UpVer.NewVersion);
                                }
                                else
                                {
                                    Log_Fun.Save_to_Log("Get_Update_Info_Json_String() Fail ", "Installed Lib:" + Temp_obj.LIB + " F_size:" + Download_LIB_Ver_Size.ToString() +" AP_info.size:"+LIB_Info.size.ToString()+" AP_info.ver:" + LIB_Info.ver);
                                }
                            }
                        }
                    }
                }
                // Both keys are always present; an empty list is sent as an empty string rather
                // than as a JSON array.
                if (Update_List.Count != 0)
                {
                    Local_Status.Add("Update_List", Json_Fun.Get_Json_String(Update_List, typeof(List<UpdateItemInfo>)));
                }
                else
                {
                    Local_Status.Add("Update_List", "");
                }
                if (Update_UpToDate_List.Count != 0)
                {
                    Local_Status.Add("Update_List_UpToDate", Json_Fun.Get_Json_String(Update_UpToDate_List, typeof(List<UpdateItemInfo>)));
                }
                else
                {
                    Local_Status.Add("Update_List_UpToDate", "");
                }
            }
            catch(Exception ex)
            {
                // On failure both keys fall back to empty strings and any partial result is
                // dropped from the dictionary, though items already added to Update_List remain
                // there.
                Local_Status.Clear();
                Local_Status.Add("Update_List", "");
                Local_Status.Add("Update_List_UpToDate", "");
                Log_Fun.Save_to_Log("", ex.Message);
            }
            return Local_Status;
        }
        /// <summary>
        /// Whole units by integer division, truncated: 1572864 gives 1MB and 2048 gives 2KB, while
        /// exactly 1048576 is not above the limit and gives 1024KB.
        /// </summary>
        private string Get_Size_Str(Int32 Size_Byte)
        {
            string Out_str = "";
            if (Size_Byte > (1024 * 1024))
            {
                Out_str = ((Size_Byte / (1024 * 1024))).ToString() + "MB";
            }
            else if (Size_Byte > (1024))
            {
                Out_str = ((Size_Byte / (1024))).ToString() + "KB";
            }
            else
            {
                Out_str = ((Size_Byte)).ToString() + "Byte";
            }
            return Out_str;
        }
        private bool Check_Version(string NVERSION, string CVERSION)
        {
            bool Is_Newer = false;
            try
            {
                string[] NArray = NVERSION.Split(new char[] { '.' });
                string[] CArray = CVERSION.Split(new char[] { '.' });
                if (NArray.Length != CArray.Length)
                {
                    if (CVERSION.CompareTo("N/A") == 0)
                    {
                        Is_Newer = true;
                    }
                    else
                    {
                        Is_Newer = false;
                    }
                }
                else
                {
                    int NMajor = 0;
                    int NMinor = 0;
                    int NRevision = 0;
                    int NBuild = 0;
                    int CMajor = 0;
                    int CMinor = 0;
                    int CRevision = 0;
                    int CBuild = 0;
                    Int32 NInt32;
                    Int32 CInt32;
                    for (int i = 0; i < NArray.Length; i++)
                    {
                        if (Int32.TryParse(NArray[i], out NInt32))
                        {
                            if (Int32.TryParse(CArray[i], out CInt32))
                            {
                                switch (i)
                                {
                                    case 0:
                                        {
                                            NMajor = NInt32;
                                            CMajor = CInt32;
                                            break;
                                        }
                                    case 1:
                                        {
                                            NMinor = NInt32;
                                            CMinor = CInt32;
                                            break;
                                        }
                                    case 2:
                                        {
                                            NRevision = NInt32;
                                            CRevision = CInt32;
                                            break;
                                        }
                                    case 3:
                                        {
                                            NBuild = NInt32;
                                            CBuild = CInt32;
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    // Version throws on a negative part, and a null input throws on Split; either
                    // case reaches the catch and reports not newer.
                    Version NV = new System.Version(NMajor, NMinor, NRevision, NBuild);
                    Version CV = new System.Version(CMajor, CMinor, CRevision, CBuild);
                    if (NV.CompareTo(CV) > 0)
                    {
                        Is_Newer = true;
                    }
                }
            }
            catch (Exception)
            {
                Is_Newer = false;
            }
            return Is_Newer;
        }
        /// <summary>
        /// Reads one library descriptor; it returns a default VerInfo when the file is missing,
        /// when ApName, Ver or ApNum is absent, or when reading throws.
        /// </summary>
        private VerInfo ReadIni2(string fullPath)
        {
            VerInfo CompVerInfo = new VerInfo();
            // One 512-character buffer is reused for every read, so longer values come back
            // truncated.
            StringBuilder temp = new StringBuilder(512);
            if (!File.Exists(fullPath))
            {
                CompVerInfo = new VerInfo();
                return CompVerInfo;
            }
            try
            {
                GetPrivateProfileString("Info", "ApName", "unknown", temp, 512, fullPath);
                CompVerInfo.dicDesc = new Dictionary<string, string>();
                CompVerInfo.Name = temp.ToString();
                // The default unknown acts as a missing-key sentinel, so an ApName that is
                // literally unknown is rejected as well.
                if (CompVerInfo.Name == "unknown")
                {
                    CompVerInfo = new VerInfo();
                    return CompVerInfo;
                }
                GetPrivateProfileString("Info", "Ver", "unknown", temp, 512, fullPath);
                CompVerInfo.ver = temp.ToString();
                if (CompVerInfo.ver == "unknown")
                {
                    CompVerInfo = new VerInfo();
                    return CompVerInfo;
                }
                // ApNum is read only as a required-key check, with -1 meaning absent.
                CompVerInfo.ApNum = GetPrivateProfileInt("Info", "ApNum", -1, fullPath);
                if (CompVerInfo.ApNum == -1)
                {
                    CompVerInfo = new VerInfo();
                    return CompVerInfo;
                }
                GetPrivateProfileString("Info", "DisplayName", "Northwind LIB", temp, 512, fullPath);
                CompVerInfo.Desc = temp.ToString();
                GetPrivateProfileString("Info", "Size", "0", temp, 512, fullPath);
                // A non-numeric Size leaves size at 0, which can never pass the non-zero size
                // check in Get_Update_Info_Json_String.
                long.TryParse(temp.ToString(), out CompVerInfo.size);
                GetPrivateProfileString("Info", "Date", "0", temp, 512, fullPath);
                // An unparsable or missing Date becomes today's date instead of failing the read.
                if (!DateTime.TryParse(temp.ToString(), out CompVerInfo.dt)) CompVerInfo.dt = DateTime.Today;
                // The English text becomes the default for every other language, so a missing
                // translation repeats it; if eng itself is missing, every entry reads unknown.
                GetPrivateProfileString("Description", "eng", "unknown", temp, 512, fullPath);
                string other = temp.ToString();
                CompVerInfo.dicDesc.Add("eng", other);
                GetPrivateProfileString("Description", "ara", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("ara", temp.ToString());
                GetPrivateProfileString("Description", "chs", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("chs", temp.ToString());
                GetPrivateProfileString("Description", "cht", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("cht", temp.ToString());
                GetPrivateProfileString("Description", "fra", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("fra", temp.ToString());
                GetPrivateProfileString("Description", "ger", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("ger", temp.ToString());
                GetPrivateProfileString("Description", "ind", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("ind", temp.ToString());
                GetPrivateProfileString("Description", "ita", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("ita", temp.ToString());
                GetPrivateProfileString("Description", "jap", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("jap", temp.ToString());
                GetPrivateProfileString("Description", "kor", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("kor", temp.ToString());
                GetPrivateProfileString("Description", "per", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("per", temp.ToString());
                GetPrivateProfileString("Description", "pol", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("pol", temp.ToString());
                GetPrivateProfileString("Description", "por", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("por", temp.ToString());
                GetPrivateProfileString("Description", "rus", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("rus", temp.ToString());
                GetPrivateProfileString("Description", "spa", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("spa", temp.ToString());
                GetPrivateProfileString("Description", "swe", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("swe", temp.ToString());
                GetPrivateProfileString("Description", "tha", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("tha", temp.ToString());
                GetPrivateProfileString("Description", "tur", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("tur", temp.ToString());
                GetPrivateProfileString("Description", "vie", other, temp, 512, fullPath);
                CompVerInfo.dicDesc.Add("vie", temp.ToString());
            }
            catch(Exception ex)
            {
                Log_Fun.Save_to_Log("ReadIni2", ex.Message);
                CompVerInfo = new VerInfo();
                return CompVerInfo;
            }
            return CompVerInfo;
        }
    }
}
