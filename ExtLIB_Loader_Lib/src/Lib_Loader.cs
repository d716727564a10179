/*
 * Finds, loads and sets up plug-in libraries. GCC_Lib_Loader_Class reads a class map file of
 * hardware IDs to class names and registry values of class names to library paths. It loads each
 * library by reflection, creates the named class as an IGBT_Usercontrol_Interface, and collects
 * the results in Lib_List. UserControl_Obj_Class holds one plug-in: Ini_User_Control binds its
 * optional methods to delegates, and Get_User_Control_Cap merges the device capabilities it
 * reports. Sync_Fun_Class keeps per-device RGB sync delegates taken from those objects, and
 * Get_Class_Map_From_File must run before Get_Classname_By_ID can fall back on the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LorroRen;
using Microsoft.Win32;
using System.Reflection;
using GCC_Main_COMM_Fun;

namespace ExtLIB_Loader_Lib
{
    public class GCC_Lib_Loader_Class
    {

        /// <summary>
        /// Plug-ins found so far. Get_Ext_WIN32_Lib_From_All_Key adds loaded ones, and Get_Lib_Path
        /// adds path-only entries whose UI_Controler is still null.
        /// </summary>
        public List<UserControl_Obj_Class> Lib_List = new List<UserControl_Obj_Class>();
        /// <summary>
        /// Filled by Get_Class_Map_From_File and searched in order by Get_Classname_By_ID.
        /// </summary>
        public List<Lib_Map_Class> Class_Map_List = new List<Lib_Map_Class>();
        public List<System.Reflection.Assembly> Lib_Dll_List = new List<System.Reflection.Assembly>();
        public event Delegate_Fun_Class.Post_to_UI_delegate PostUI_Event;

        /// <summary>
        /// Reads CalssMapJson.txt from the Lib folder under the run path, one JSON object per line,
        /// and returns how many entries were kept. The list is cleared first, so each call replaces
        /// the map. A missing file leaves the map empty and returns 0, and a line that fails to
        /// parse is skipped without a log entry.
        /// </summary>
        public int Get_Class_Map_From_File()
        {
            int Count = 0;
            try
            {
               string Class_Path = Tool_Fun.Get_Current_Run_Path();
                Class_Path += ("\\Lib\\" + "CalssMapJson.txt");
                Class_Map_List.Clear();
                if (File.Exists(Class_Path))
                {
                    foreach (var line in File.ReadLines(Class_Path))
                    {
                        try
                        {
                            var temp_Class = Json_Fun.From_Json_String(line, typeof(Lib_Map_Class)) as Lib_Map_Class;
                            if (temp_Class != null)
                            {
                                Class_Map_List.Add(temp_Class);
                            }
                        }
                        catch (Exception )
                        {
                            
                          
                        }
                    }
                }
                Count = Class_Map_List.Count;
            }
            catch (Exception )
            {
                Log_Fun.Save_to_Log("GBT SW", "File not Find");
               
            }
            return Count;
        }
        /// <summary>
        /// Each value under the GBT_GCC_Lib key is named after a plug-in class, and its data is the
        /// library path relative to the run directory. Only libraries that yield an instance are
        /// added to Lib_List, and their paths are returned.
        /// </summary>
        public List<string> Get_Ext_WIN32_Lib_From_All_Key()
        {
            List<string> FileName_List = new List<string>();
            try
            {

                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                // The 64-bit registry view is requested explicitly, so on 64-bit Windows a 32-bit
                // process still reads the 64-bit keys instead of the redirected ones.
                RegistryKey key = localKey.OpenSubKey(@"SOFTWARE\NORRANO\GBT_GCC_Lib");
                if (key != null)
                {
                    string[] value_List = key.GetValueNames();
                    foreach (string value_each in value_List)
                    {
                        try
                        {
                            UserControl_Obj_Class Temp_Lib = new UserControl_Obj_Class();
                            Temp_Lib.Class_Name = value_each;
                            Temp_Lib.LIB_Path = (string)key.GetValue(value_each, "");

                            List<System.Reflection.Assembly> test_List = new List<System.Reflection.Assembly>();
                            
                            IGBT_Usercontrol_Interface Current_Lib_Class = GCC_Lib_Loader_Class.Load_Lib(Temp_Lib.Class_Name, Temp_Lib.LIB_Path, ref test_List);
                            if (Current_Lib_Class != null)
                            {
                                Current_Lib_Class.UICulture("zh-TW");
                                Temp_Lib.UI_Controler = Current_Lib_Class;
                                Lib_List.Add(Temp_Lib);
                                FileName_List.Add(Temp_Lib.LIB_Path);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A value that is not a string, or a plug-in that fails, skips that
                            // value alone.
                            Log_Fun.Save_to_Log("GBT SW", ex.Message);
                        }

                    }
                    key.Close();
                }
                localKey.Close();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("GBT SW", ex.Message);

            }
            return FileName_List;
        }


        /// <summary>
        /// Records a class by name with only its library path, without loading it. Returns true
        /// only when the name is not yet in Lib_List and the registry holds a non-empty path for
        /// it. An empty name returns false without reading the registry, and a null name ends in
        /// the catch and also returns false.
        /// </summary>
        public bool Get_Lib_Path(string Class_Key_Name)
        {
            bool Found = false;


            try
            {
                if (Class_Key_Name.Length != 0)
                {
                    UserControl_Obj_Class Temp_Lib = new UserControl_Obj_Class();
                    Temp_Lib.Class_Name = Class_Key_Name;
                    Temp_Lib.LIB_Path = Get_Ext_WIN32_Lib_From_Key(Class_Key_Name);

                    // Names are compared exactly, so this method adds any one class name at most
                    // once.
                    int Find_Index = Lib_List.FindIndex(X => X.Class_Name.CompareTo(Class_Key_Name) == 0);
                    if (Find_Index == -1 && Temp_Lib.LIB_Path.Length != 0)
                    {
                        Lib_List.Add(Temp_Lib);
                        Found = true;
                        Log_Fun.Save_to_Log("[MSG 003]", "Get Lib Path OK"+ Temp_Lib.Class_Name+":"+ Temp_Lib.LIB_Path);
                    }
                    else
                    {
                        Log_Fun.Save_to_Log("[MSG 003-1]", "Get Lib Path Fail " + Temp_Lib.Class_Name + ":" + Temp_Lib.LIB_Path + " index:"+ Find_Index.ToString()+" Temp_Lib.LIB_Path.Length:"+ Temp_Lib.LIB_Path.Length.ToString());

                    }
                }
                else
                {
                    Found = false;
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("GBT SW", ex.Message);
                Found = false;
            }
            return Found;
        }

        /// <summary>
        /// Reads the value named LIB_Name plus " Version" from a separate key; for example, "Fan"
        /// reads "Fan Version". Gives "N/A" when the key exists but the value does not. Gives an
        /// empty string when the key is missing or the read or string cast fails.
        /// </summary>
        public static string Get_Ext_WIN32_LIB_Current_Version(string LIB_Name)
        {
            string Version_Str = "";
            try
            {
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey key = localKey.OpenSubKey("SOFTWARE\\NORRANO\\Control Center");
                if (key != null)
                {
                    Version_Str = (string)key.GetValue(LIB_Name + " Version", "N/A");
                    key.Close();
                }
                localKey.Close();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("GBT SW", ex.Message);
                Version_Str = "";
            }
            return Version_Str;
        }


        /// <summary>
        /// Same lookup as one value in Get_Ext_WIN32_Lib_From_All_Key: the relative path stored
        /// under Class_Key_Name. Returns an empty string when the key or value is missing or cannot
        /// be read.
        /// </summary>
        public static string Get_Ext_WIN32_Lib_From_Key(string Class_Key_Name)
        {
            string File_Path = "";
            try
            {
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey key = localKey.OpenSubKey(@"SOFTWARE\NORRANO\GBT_GCC_Lib");
                if (key != null)
                {
                    File_Path = (string)key.GetValue(Class_Key_Name, "");
                    key.Close();
                }
                localKey.Close();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("GBT SW", ex.Message);
                File_Path = "";
            }
            return File_Path;
        }
        /// <summary>
        /// Lists the public types of the library at Lib_Path. Unlike Load_Lib, the path is used as
        /// given, not joined to the run directory, and load errors are not caught but reach the
        /// caller.
        /// </summary>
        public static List<Type> Get_Ext_WIN32_Lib_By_File(string Lib_Path)
        {
            Assembly asm = Assembly.LoadFrom(Lib_Path);
            return asm.ExportedTypes.ToList();
        }



        /// <summary>
        /// Loads the library at the run directory plus Lib_Path and creates Class_name from it.
        /// Assemblies are cached in Lib_Dll_List by their Location, so a second class from the same
        /// file reuses the loaded assembly. The path comparison is exact, so the joined path must
        /// match Location character for character to be reused. Returns null for an empty path, an
        /// unknown type or any exception, including a type that does not implement the interface,
        /// since the cast then throws.
        /// </summary>
        public static IGBT_Usercontrol_Interface Load_Lib(string Class_name, string Lib_Path, ref List<Assembly> Lib_Dll_List)
        {
            IGBT_Usercontrol_Interface Reval_Lib = null;
            if (string.IsNullOrEmpty(Lib_Path))
                return Reval_Lib;

            string Full_Lib_Path = Tool_Fun.Get_Current_Run_Path() + "\\" + Lib_Path;
            try
            {
                Assembly Dll;
             
                        int  index = Lib_Dll_List.FindIndex(X => X.Location.CompareTo(Full_Lib_Path) == 0);
                        if (index == -1)
                        {
                            Dll = Assembly.LoadFrom(Full_Lib_Path);
                            Lib_Dll_List.Add(Dll);
                        }
                        else
                        {
                            Dll = Lib_Dll_List[index];
                        }
                // CreateInstance needs the type's full name including its namespace; an unknown
                // name gives null instead of an exception.
                Reval_Lib = (IGBT_Usercontrol_Interface)Dll.CreateInstance(Class_name);
                if (Reval_Lib == null)
                {
                    Log_Fun.Save_to_Log("Load_Lib() Fail", ":" + Class_name);
                }
                // Runs only when nothing above threw; the catch path does not call it.
                Tool_Fun.Reset_Current_Dir();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Load_Lib() Fail", ex.Message + ":" + Class_name);
                Reval_Lib = null;
            }
            return Reval_Lib;
        }


        /// <summary>
        /// Asks GvLoader first. Only when that gives no name does it scan Class_Map_List in file
        /// order and take the first entry whose HW_ID occurs anywhere inside Device_ID. Example:
        /// "USB\VID_1234&amp;PID_5678\01" matches an entry with HW_ID "VID_1234&amp;PID_5678". Any
        /// exception gives an empty string.
        /// </summary>
        public string Get_Classname_By_ID(string Device_ID)
        {
            string Class_Name = "";
            try
            {
                Class_Name = Get_Classname_From_GV_Load(Device_ID);
                if (Class_Name.Length == 0)
                {
                    foreach (var each in Class_Map_List)
                    {
                        if (Device_ID.IndexOf(each.HW_ID) != -1)
                        {
                            Class_Name = each.Class_name;
                            break;
                        }
                    }
                }
                    
            }
            catch (Exception )
            {
                Class_Name = "";
                
                
            }
            return Class_Name;

        }
    
        /// <summary>
        /// Returns the class name that GvLoader.GvLoader.Check writes through its ref argument when
        /// Check returns true. Returns an empty string when Check returns false or throws, and
        /// isPlugin is passed through unchanged.
        /// </summary>
        public string Get_Classname_From_GV_Load(string HW_ID, bool isPlugin = true)
        {
            string Class_Name = "";
            try
            {
                if(GvLoader.GvLoader.Check(HW_ID,ref Class_Name, isPlugin ))
                {
                        
                    return Class_Name;
                }


            }
            catch (Exception ex)
            {

                Log_Fun.Save_to_Log("GBT SW", ex.Message);

            }


            return "";
        }

    }
    /// <summary>
    /// One line of the class map file; the settable properties are what the JSON reader fills.
    /// </summary>
    public class Lib_Map_Class
    {
        public string HW_ID { get; set; }
        public string Class_name { get; set; }
    }

    public static class Sync_Fun_Class
    {

        public static List<Device_Sync_Info> Create_Sync_List(List<UserControl_Obj_Class> Lib_List)
        {
            List<Device_Sync_Info> Sync_List = new List<Device_Sync_Info>();

            foreach (UserControl_Obj_Class Temp_Lib in Lib_List)
            {
            }
            return Sync_List;
        }


        /// <summary>
        /// Stores the control's ucSyncRGB delegate as the RGB sync entry for the device with the
        /// same category and device ID. The first call creates the entry with Support_Flag set to
        /// Cap_RGB, and later calls overwrite syncRGB, so each device keeps one entry holding the
        /// latest delegate. The delegate is null if Ini_User_Control found no SyncRGB method.
        /// Returns false for a null control or an error.
        /// </summary>
        public static bool Set_Sync_Fun(UserControl_Obj_Class Temp_User_Control, Device_Capability_Desp Temp_Devcie_But, ref List<Device_Sync_Info> RGB_Sync_Fun_List)
        {
            bool sunccess = false;
            try
            {
                if (Temp_User_Control != null)
                {
                    Device_Sync_Info Temp_Device_Sync = Find_Rgb_Sync_Fun(Temp_Devcie_But, RGB_Sync_Fun_List);
                    if (Temp_Device_Sync == null)
                    {
                        Temp_Device_Sync = new Device_Sync_Info();
                        Temp_Device_Sync.Device_Category_ID = (Category_ID_Enum)(Temp_Devcie_But.Device_Category_ID);
                        Temp_Device_Sync.Device_ID = (Temp_Devcie_But.Device_ID);
                        Temp_Device_Sync.Support_Flag = Capability_Keys.Cap_RGB;

                        Temp_Device_Sync.syncRGB = Temp_User_Control.ucSyncRGB;

                        RGB_Sync_Fun_List.Add(Temp_Device_Sync);
                    }
                    else
                    {
                        Temp_Device_Sync.syncRGB = Temp_User_Control.ucSyncRGB;
                    }

                    sunccess = true;
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Set_Sync_Fun", ex.Message);
                sunccess = false;
            }
            return sunccess;
        }
        /// <summary>
        /// Linear search by category and device ID that returns the first match, or null when there
        /// is none or the scan throws.
        /// </summary>
        public static Device_Sync_Info Find_Rgb_Sync_Fun(Device_Capability_Desp Temp_Devcie_But, List<Device_Sync_Info> RGB_Sync_Fun_List)
        {
            Device_Sync_Info Temp_Device_Sync = null;
            try
            {

                foreach (Device_Sync_Info Temp_Sync_Each in RGB_Sync_Fun_List)
                {
                    // The stored category is an enum, so it is cast back to int to compare with
                    // the descriptor's number.
                    if ((int)Temp_Sync_Each.Device_Category_ID == Temp_Devcie_But.Device_Category_ID && Temp_Sync_Each.Device_ID == Temp_Devcie_But.Device_ID)
                    {
                        return Temp_Sync_Each;
                    }
                }


            }
            catch (Exception )
            {
                Temp_Device_Sync = null;
            }

            return Temp_Device_Sync;


        }

    }


    public class LiveUpdate
    {
        public List<UpdateItemInfo> Create_Liveupdate_List(UserControl_Obj_Class Device_Control, Device_Capability_Desp DevInfo)
        {
            List<UpdateItemInfo> Resval_List = new List<UpdateItemInfo>();
            try
            {
                UI_Ini_Device_Args_Class Temp_Args = new UI_Ini_Device_Args_Class();
                Temp_Args.Device_ID = DevInfo.Device_ID;
                Temp_Args.FunctionPage = Capability_Keys.Cap_Update;
                Temp_Args.Ext_Desp = new Dictionary<string, string>();
                Temp_Args.Ext_Desp.Add("Cap_Update", "Query");
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Create_Liveupdate_List", ex.Message);
            }
            return Resval_List;
        }
    }



    /// <summary>
    /// One plug-in entry: its class name, library path, the instance once set, and delegates bound
    /// by Ini_User_Control. Each delegate stays null when the plug-in type has no public method of
    /// that name.
    /// </summary>
    public class UserControl_Obj_Class
    {
        public string Class_Name { get; set; }
        public string LIB_Path { get; set; }


        public ucSyncUI ucSyncUI_Fun = null;
        public ucSyncDevice ucSyncDevice_Fun = null;
        public SyncRGB ucSyncRGB = null;
        public Delegate_Fun_Class.Message_handler_delegate ucMessage_handler_fun = null;
        public ucCheckUSBDeviceOwner ucCheckUSBDeviceOwner_Fun = null;

        public IGBT_Usercontrol_Interface UI_Controler = null;
        public MethodInfo Get_Setting_Page_Fun = null;

        /// <summary>
        /// Does nothing unless both the control and Delegate_Fun are non-null. Delegate_Fun is
        /// attached to a public UI_Event if one exists, so it must match that event's handler type
        /// or AddEventHandler throws. Delegates are combined with +=, so calling this twice on the
        /// same object subscribes twice and each delegate then runs twice. If a looked-up name is
        /// overloaded, GetMethod throws; that is logged, and every later step is skipped, including
        /// setting UI_Controler.
        /// </summary>
        public void Ini_User_Control(IGBT_Usercontrol_Interface Temp_UserControl, Delegate Delegate_Fun, IntPtr Window_Handle)
        {
            try
            {
                if (Temp_UserControl != null && Delegate_Fun != null)
                {
                    Type Temp_Type = Temp_UserControl.GetType();
                    EventInfo eventInfo = Temp_Type.GetEvent("UI_Event");    
                    if (eventInfo != null)
                    {
                        eventInfo.AddEventHandler(Temp_UserControl, Delegate_Fun);
                    }
                    if (Temp_Type.GetMethod("SyncRGB") != null)
                    {
                        ucSyncRGB += new SyncRGB(Temp_UserControl.SyncRGB);
                    }
                    if (Temp_Type.GetMethod("SyncUI") != null)
                    {
                        ucSyncUI_Fun += new ucSyncUI(Temp_UserControl.SyncUI);
                    }
                    if (Temp_Type.GetMethod("SyncDevice") != null)
                    {
                        ucSyncDevice_Fun += new ucSyncDevice(Temp_UserControl.SyncDevice);
                    }

                  


                    if (Temp_Type.GetMethod("Message_handler") != null)
                    {
                        ucMessage_handler_fun += new Delegate_Fun_Class.Message_handler_delegate(Temp_UserControl.Message_handler);
                    }
                    if (Temp_Type.GetMethod("CheckUSBDeviceOwner") != null)
                    {
                        ucCheckUSBDeviceOwner_Fun += new ucCheckUSBDeviceOwner(Temp_UserControl.CheckUSBDeviceOwner);
                    }

                    // Register_Hotkey is called at once with the window handle as its only
                    // argument, so it must take exactly one parameter that accepts an IntPtr.
                    MethodInfo Hotkey_Method = Temp_UserControl.GetType().GetMethod("Register_Hotkey");
                    if (Hotkey_Method != null)
                    {
                        object[] RG_Parms = new object[1];
                        RG_Parms[0] = Window_Handle;
                        Hotkey_Method.Invoke(Temp_UserControl, RG_Parms);
                    }
                    // Kept for later invocation; it is null when the type has no such public
                    // method.
                    Get_Setting_Page_Fun = Temp_Type.GetMethod("Get_Setting_Page");
                    UI_Controler = Temp_UserControl;

                }
            }
            catch (Exception ex)
            {

                Log_Fun.Save_to_Log("Ini_User_Control", ex.Message);
            }
        }
        /// <summary>
        /// Collapses the plug-in's lstEventArgs into one descriptor per category and device ID,
        /// ORing their Support_Flag. Example: entries (1, 5, 0x1) and (1, 5, 0x4) become one entry
        /// with 0x5. Name and Ext_Desp come from the first entry for each pair. New descriptors are
        /// built, so the OR leaves the plug-in's own entries unchanged. A null UI_Controler is
        /// caught and logged, giving an empty list.
        /// </summary>
        public List<Device_Capability_Desp> Get_User_Control_Cap()
        {
           

            List<Device_Capability_Desp> Device_Cap_List = new List<Device_Capability_Desp>();
            try
            {

                foreach (Device_Capability_Desp DisCap in UI_Controler.lstEventArgs)
                {

                    int Temp_DevInfo_Index = Check_Exists_in_List(DisCap.Device_Category_ID, DisCap.Device_ID, Device_Cap_List);
                    if (Temp_DevInfo_Index != -1)
                    {
                        Device_Cap_List[Temp_DevInfo_Index].Support_Flag |= DisCap.Support_Flag;
                    }
                    else
                    {
                        Device_Capability_Desp Temp_Dev = new Device_Capability_Desp();
                        Temp_Dev.Device_Category_ID = DisCap.Device_Category_ID;
                        Temp_Dev.Device_Desp_Name = DisCap.Device_Desp_Name;
                        Temp_Dev.Device_ID = DisCap.Device_ID;
                        Temp_Dev.Ext_Desp = DisCap.Ext_Desp;
                        Temp_Dev.Support_Flag = DisCap.Support_Flag;
                        Device_Cap_List.Add(Temp_Dev);
                    }
                }

            }
            catch (Exception ex)
            {

                Log_Fun.Save_to_Log("Get_User_Control_Cap", ex.Message);
            }
            return Device_Cap_List;

        }

        /// <summary>
        /// Gives the index of the first descriptor whose category and device ID both match, or -1
        /// when none does or the list is empty.
        /// </summary>
        public int Check_Exists_in_List(int New_Device_Category_ID, int New_Device_ID, List<Device_Capability_Desp> Device_Cap_List)
        {
            int Find_index = -1;
            if (Device_Cap_List.Count > 0)
            {
                for (int i = 0; i < Device_Cap_List.Count; i++)
                {
                    if (Device_Cap_List[i].Device_Category_ID == New_Device_Category_ID && Device_Cap_List[i].Device_ID == New_Device_ID)
                    {
                        return i;
                    }
                }
            }
            return Find_index;
        }

    }
}
