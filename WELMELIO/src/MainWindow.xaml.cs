/*
 * Main window of a device control center: it loads one plug-in library per detected device, lists
 * the devices by capability and hosts each library's page in a frame. Window_Loaded installs a
 * Win32 message hook. It then either loads the libraries at once, or scans the hardware and starts
 * a web sync whose result passes through Web_Sync_Obj_UI_Event and Get_User_Control_Update_Info to
 * the update center or to a full Load_Lib. Plug-ins answer through Event_Fun, and Do_Update_Flag
 * decides whether an answer is read as a device event or an update reply. USB changes trigger a
 * rescan and reload, and RGB sync state lives in Sync_Info, which is shared with every RGB
 * library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Reflection;
using System.Threading;
using System.Windows.Interop;

using GCC_Main_COMM_Fun;
using ExtLIB_Loader_Lib;
using LorroRen;
using Newtonsoft.Json;

namespace WELMELIO
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The WM_* values are the standard Win32 message IDs that HwndSourceHook switches on.
        /// WM_INPUT, WM_POWERBROADCAST and WM_HOTKEY are only forwarded to the plug-ins, never
        /// handled here.
        /// </summary>
        const int WM_DESTROY = 0x0002;
        const int WM_QUERYENDSESSION = 0x0011;
        const int WM_INPUT = 0x00FF;
        const int WM_POWERBROADCAST = 0x0218;
        const int WM_DEVICECHANGE = 0x0219;
        const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Close_GCC passes SC_CLOSE to the plug-ins as the message value itself, with both
        /// parameters zero, not as a parameter of another message.
        /// </summary>
        const int SC_CLOSE = 0xF060;
        /// <summary>
        /// These are the wParam values of WM_DEVICECHANGE. Only these two lead to a device check;
        /// every other device-change code falls to the empty default case.
        /// </summary>
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        /// <summary>
        /// The dbch_devicetype value of a device interface broadcast. Only broadcasts of this type
        /// have their name read.
        /// </summary>
        const uint DBT_DEVTYP_DEVICEINTERFACE = 5;
        /// <summary>
        /// Private message ID. The constructor sends it through Send_to_Process, and HwndSourceHook
        /// answers it by calling GCC_Tray.Show_Try(false).
        /// </summary>
        const int GBT_WM_Message_ShowWindow = 0x9999;

        /// <summary>
        /// Event_Fun holds this lock while it hands its work to Adapter.Invoke.
        /// </summary>
        static private Object Lockojb = new Object();
        /// <summary>
        /// Held inside the USB change delegate, so two device events never rescan and reload at the
        /// same time.
        /// </summary>
        static private Object UsbLock = new Object();

        Thread Load_Windows_Thread;
        Thread Web_Sync_Thread;

        GCC_Lib_Loader_Class Lib_Obj = new GCC_Lib_Loader_Class();
        Search_Device_Class Search_Obj = new Search_Device_Class();

        /// <summary>
        /// Every device reported by the loaded libraries, sorted by category ID in
        /// Create_Device_List. Its indexes do not match the rows of the device column.
        /// </summary>
        List<Device_Info_Class> Device_List = new List<Device_Info_Class>();
        List<Button> Fun_But_List = new List<Button>();

        

        /// <summary>
        /// The culture string handed to every plug-in through UICulture. Set_UI_Lang replaces it
        /// with the system language.
        /// </summary>
        string Lang_Str = "en-US";

        /// <summary>
        /// Shared navigation state: the current page, the current capability and the current device
        /// button. The instruction boxes read it to decide what to show.
        /// </summary>
        Nav_Class Page_Nav = new Nav_Class();

        /// <summary>
        /// The devices currently in RGB sync, each stored with its library's ucSyncRGB. The same
        /// list is passed to every RGB library and to the sync control.
        /// </summary>
        List < Device_Sync_Info> Sync_Info = new List<Device_Sync_Info>();
        /// <summary>
        /// The class names handed to the web sync thread. Get_Lib_Path always seeds it with two
        /// fixed names before it adds the names found for the devices.
        /// </summary>
        List<string> Download_Lib_List = new List<string>();

        Web_Sync_Class Web_Sync_Obj = new Web_Sync_Class();

        /// <summary>
        /// Plug-in replies to update queries. Event_Fun gathers them while Do_Update_Flag is set,
        /// and Get_Update_info_List reads them.
        /// </summary>
        List<Device_Capability_Desp> User_Control_Update_List = new List<Device_Capability_Desp>();
        /// <summary>
        /// The distinct capabilities across Device_List. Each entry gets one function button.
        /// </summary>
        List<Capability_Keys> All_Cap_List = new List<Capability_Keys>();
        /// <summary>
        /// The subset of Device_List that serves the current capability. Row N of the device
        /// column, its named button, its border and its sync switch all refer to mDevice_List[N].
        /// </summary>
        List<Device_Info_Class> mDevice_List = new List<Device_Info_Class>();

        GCC_Tray_Class GCC_Tray = new GCC_Tray_Class();
        Setup_Page Setup_Obj_Page = new Setup_Page();

        Web_info Web_Page = new Web_info();
        Eula_window E_Window = new Eula_window();

        /// <summary>
        /// Source of the window handle. Set_Windows_Hook sets it, and it is passed to every
        /// plug-in, so no library may be loaded before it exists.
        /// </summary>
        HwndSource m_HandleSource;

        /// <summary>
        /// Both flags start true. The "-b" and "-u" command-line switches, or a first run, clear
        /// them. While either is false, Get_Update_info_List may show an update-only page or reload
        /// the libraries, and it then sets both back to true.
        /// </summary>
        bool Boot_Update_Flag = true;
        bool Force_Update_Flag = true;

        Update_Page Up_Page = new Update_Page();

        GCC_Main_COMM_Fun.Lang Lang_Obj = new GCC_Main_COMM_Fun.Lang();
        /// <summary>
        /// Decides what a LIBUPDATE event does in Process_Update_Center_Event. The value
        /// "Update_List" reloads every library; any other value returns to the home page.
        /// </summary>
        string Update_Key = "Update_List_UpToDate";

        Loading_Page L_Page = new Loading_Page();
        List<UpdateItemInfo> Update_List = new List<UpdateItemInfo>();
        List<UpdateItemInfo> Show_Update_List = new List<UpdateItemInfo>();

        /// <summary>
        /// The poll budget for one plug-in's update reply. Get_User_Control_Update_Info resets it
        /// to 200 and counts it down once every 100 ms.
        /// </summary>
        private Int32 Timeout = 100;
        /// <summary>
        /// The merged update lists handed to the update center page as its Ext_Desp.
        /// Get_Update_info_List rebuilds it.
        /// </summary>
        Dictionary<string, string> Ext_Desp = new Dictionary<string, string>();

        /// <summary>
        /// Ini_RGB_Sync_Obj creates this object once. Ini_RGB_Sync_Flag records whether that
        /// attempt got through without an exception.
        /// </summary>
        RGB_Syn_Object_Class RGB_Sync_Obj;
        Boolean Ini_RGB_Sync_Flag = false;


        /// <summary>
        /// The update center plug-in. Ini_Update_Center_Obj loads it apart from Lib_List.
        /// </summary>
        UpdateCenter_Object_Class Update_Center_Obj;

        /// <summary>
        /// Set when loading the update center starts, and cleared if the load throws.
        /// </summary>
        bool Ini_Update_Flag = false;
        /// <summary>
        /// While this is set, Event_Fun reads plug-in events as update replies, and
        /// Get_User_Control_Update_Info waits for it to drop back to false.
        /// </summary>
        bool Do_Update_Flag = false;
        /// <summary>
        /// True while the update page is shown. HwndSourceHook ignores device changes during that
        /// time.
        /// </summary>
        bool Update_Page_Flag = false;
        LoadWindow Temp_Window = new LoadWindow();

        /// <summary>
        /// Set once the settings page has been given its three libraries, so later visits skip that
        /// lookup.
        /// </summary>
        Boolean Ini_Setting_Page = false;
        Boolean Wait_Window_Flag = false;

        /// <summary>
        /// Each instruction box is built on its first show and dropped again when hidden.
        /// </summary>
        InstructionFirstTimeUseBox Instruction_FirstTimeUseBox = null;
        InstructionHomePageBox Instruction_HomePageBox = null;
        InstructionUpdateCenterBox Instruction_UpdateCenterBox = null;
        InstructionDevicePageBox Instruction_DevicePageBox = null;

        FileDropLib.FileDrop File_Drop = null;

        public MainWindow()
        {
            try
            {
                // Relative paths used later resolve against the executable's folder, whatever
                // folder the process was started from.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Log_Fun.Save_to_Log("MainWindow", "Start GCC");
                InitializeComponent();
                SourceInitialized += new EventHandler(MainWindow_SourceInitialized);
                Adapter.Initialize();
                // The private show message goes out before Kill_Process runs.
                Window_Message_Class.Send_to_Process("GCC", (uint)GBT_WM_Message_ShowWindow, 0, 0);
                Tool_Fun.Kill_Process("GCC", false);
                // The "File drop" page holds one file drop control. It binds UDP port 9527, so it
                // is made once, after any older instance is killed.
                File_Drop = new FileDropLib.FileDrop();
                FD_Area_Grid.Children.Add(File_Drop);
            }
            catch(Exception XE)
            {
                // Errors here are only logged. The window still opens, possibly without the file
                // drop control.
                Log_Fun.Save_to_Log("MainWindow",XE.Message);
            }
        }

        /// <summary>
        /// Left empty. The message hook is installed later, from Window_Loaded, through
        /// Set_Windows_Hook.
        /// </summary>
        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hooks the window's message loop and registers for USB interface notifications. It needs
        /// a real window handle, so it runs from Window_Loaded. It must also run before Load_Lib,
        /// which passes m_HandleSource.Handle to every library.
        /// </summary>
        private void Set_Windows_Hook()
        {
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            m_HandleSource = HwndSource.FromHwnd(windowHandle);
            HwndSource.FromHwnd(windowHandle).AddHook(HwndSourceHook);

            UsbNotification.RegisterUsbDeviceNotification(windowHandle);
           
            Log_Fun.Save_to_Log("MainWindow", "MainWindow_SourceInitialized");
        }
        /// <summary>
        /// Every message returns IntPtr.Zero and leaves handled false, so WPF's own processing
        /// continues after this hook. Exceptions from any branch are logged and swallowed.
        /// </summary>
        protected virtual IntPtr HwndSourceHook(IntPtr hwnd, int message, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            string DEV_BroadCast_Name = "";
            try
            {

                switch (message)
                {
                    case WM_DEVICECHANGE:
                        switch (wParam.ToInt32())
                        {

                            // Arrivals and removals are handled alike here. Check_USB_Change tells
                            // them apart later by comparing device counts.
                            case DBT_DEVICEARRIVAL:
                            case DBT_DEVICEREMOVECOMPLETE:
                                // Device changes are ignored until the first-run agreement has
                                // been handled, and also while the update page is shown.
                                if ((E_Window.Check_First_Run() == false))
                                {

                                    if ((!Update_Page_Flag))
                                    {
                                        // On the Cap_SsdTool page device changes are dropped. On the
                                        // Recovery page the raw message is passed to the plug-ins
                                        // instead of reloading libraries.
                                        switch (Page_Nav.Current_Cap)
                                        {

                                            case Capability_Keys.Cap_SsdTool:
                                                break;
                                            case Capability_Keys.Cap_Recovery:
                                                Send_Windows_Message_To_User_Control(message, wParam, lParam);
                                                break;
                                            default:
                                                // The common header is read first to learn the
                                                // broadcast type. Only then is the larger interface
                                                // struct read from the same pointer.
                                                Usb_Device_Class.DEV_BROADCAST_HDR _DEV_BROADCAST_HDR = (Usb_Device_Class.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(Usb_Device_Class.DEV_BROADCAST_HDR));
                                                if ((_DEV_BROADCAST_HDR.dbch_devicetype == DBT_DEVTYP_DEVICEINTERFACE))
                                                {
                                                    DEV_BroadCast_Name = ((Usb_Device_Class.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(Usb_Device_Class.DEV_BROADCAST_DEVICEINTERFACE))).dbcc_name;
                                                    Log_Fun.Save_to_Log("HwndSourceHook", "USB ID:" + DEV_BroadCast_Name);

                                                    // Each change gets its own background thread, so the
                                                    // hook returns without waiting for the rescan.
                                                    Thread USB_Change_Thread = new Thread(new ParameterizedThreadStart(USB_Change_Message));
                                                    USB_Change_Thread.IsBackground = true;
                                                    USB_Change_Thread.Start(DEV_BroadCast_Name);

                                                }
                                                break;
                                        }
                                    }

                                }
                                break;
                            default:

                                break;
                        }



                        break;
                    // Ending the session and destroying the window both run the full shutdown in
                    // Close_GCC.
                    case WM_QUERYENDSESSION:

                        Close_GCC();
                        break;
                    case WM_INPUT:
                    case WM_POWERBROADCAST:
                    case WM_HOTKEY:
                        Send_Windows_Message_To_User_Control(message, wParam, lParam);
                        break;
                    case GBT_WM_Message_ShowWindow:
                            GCC_Tray.Show_Try(false);

                    break;

                    case WM_DESTROY:
                        Close_GCC();

                        break;
                }  
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("HwndSourceHook", XE.Message);
            }

            return IntPtr.Zero;
        }

      
        /// <summary>
        /// Thread entry for one device change; its argument is the device interface name from the
        /// broadcast. Only whether Check_USB_Change finds anything matters. A non-empty result
        /// shows the wait view, stops RGB sync and reloads every library with Load_Lib(true). The
        /// names themselves are not passed on.
        /// </summary>
        void USB_Change_Message(object Thread_Args)
        {
            try
            {
                Adapter.Invoke(delegate {

                 
                    // UsbLock makes back-to-back events take turns, so each rescan compares
                    // against the device list left by the one before it.
                    lock (UsbLock)
                    {
                        string DEV_BroadCast_Name = (string)Thread_Args;
                        if (Check_USB_Change(DEV_BroadCast_Name).Count != 0)
                        {
                            Show_Wait_Window(false);
                            Stop_RGB_Sync();
                            Load_Lib(true);
                        }
                    }
                }, null);
            }
            catch(Exception x)
            {
                Log_Fun.Save_to_Log("USB_Change_Message_Add",x.Message);
            }
        }

        /// <summary>
        /// Returns the class names of the libraries tied to devices that appeared or disappeared.
        /// USB_ID is not used in the comparison; the change is found by rescanning every device.
        /// </summary>
        List<string> Check_USB_Change(string USB_ID)
        {
            bool Find_USB_Name = false;
            bool isEquip = true;
            List<string> Re_Load_Class_List = new List<string>();
            List<System_Device_Class> Temp_Device_List = new List<System_Device_Class>();
            if(Search_Obj.Devices_List!=null)
            {
                // The list held before the rescan serves as the baseline. If Search_Obj has no
                // list yet, the baseline is empty.
                Temp_Device_List = Search_Obj.Devices_List;
            }
            List<System_Device_Class> Changed_Device_List = new List<System_Device_Class>();
            Thread.Sleep(500);
            Search_Obj.Search_All_Devices();
            // Only a change in the device count is seen. Example: 5 devices before and 4 after
            // yields the removed device, with isEquip false. If one device leaves and another
            // arrives between two scans, both counts are equal and nothing is reported.
            if (Temp_Device_List.Count > Search_Obj.Devices_List.Count)
            {
                Changed_Device_List = Temp_Device_List.Except(Search_Obj.Devices_List, new DataComparer()).ToList();
                isEquip = false;
                Log_Fun.Save_to_Log("Check_USB_Change", "USB Remove");
            }
            else if (Temp_Device_List.Count < Search_Obj.Devices_List.Count)
            {   
                Changed_Device_List = Search_Obj.Devices_List.Except(Temp_Device_List, new DataComparer()).ToList();
                isEquip = true;
                Log_Fun.Save_to_Log("Check_USB_Change", "USB ADD");
            }
            foreach (System_Device_Class Device_Temp in Changed_Device_List)
            {
                foreach (Lib_Map_Class Temp_Map_info in Lib_Obj.Class_Map_List)
                {
                    // This is a substring match. A map HW_ID such as "ABC" matches any hardware ID
                    // that contains "ABC", so one device can pull in several classes.
                    if ((Device_Temp.HARDWAREID.IndexOf(Temp_Map_info.HW_ID)) != -1)
                    {
                        // Each class name is added only once, even when several devices map to it.
                        if (Re_Load_Class_List.FindIndex(X => X.CompareTo(Temp_Map_info.Class_name) == 0) == -1)
                        {
                            Log_Fun.Save_to_Log("Check_USB_Change", "Find Device:" + Temp_Map_info.HW_ID + "Class_name" + Temp_Map_info.Class_name);
                            Re_Load_Class_List.Add(Temp_Map_info.Class_name);
                            // A class whose name contains this fragment also pulls in a second,
                            // fixed class, so both are reported together.
                            if(Temp_Map_info.Class_name.IndexOf("ucMonitor.Sidekick")!=-1)
                            {
                                Re_Load_Class_List.Add("GBT_rgbMonitor_UC.ucRGB_Monitor");
                            }
                        }
                        Find_USB_Name = true;
                    }
                }
                // Devices with no map entry fall back to Get_Classname_From_GV_Load, which is told
                // through isEquip whether the device was added or removed. An empty name means
                // there is no library for the device.
                if(!Find_USB_Name)
                {
                    string Ext_Lib_Class_name = Lib_Obj.Get_Classname_From_GV_Load(Device_Temp.HARDWAREID,isEquip);
                    if (Ext_Lib_Class_name.Length!=0)
                    {
                        if (Re_Load_Class_List.FindIndex(X => X.CompareTo(Ext_Lib_Class_name) == 0) == -1)
                        {
                            Log_Fun.Save_to_Log("Check_USB_Change", "Find Device:" + Device_Temp.HARDWAREID + "Class_name" + Ext_Lib_Class_name);
                            Re_Load_Class_List.Add(Ext_Lib_Class_name);
                        }
                    }
                }
            }

            return Re_Load_Class_List;
        }
        /// <summary>
        /// Forwards a raw window message to each loaded library that set a handler, then to the RGB
        /// sync control. A throw inside one library is swallowed, so the other libraries still get
        /// the message. If RGB_Sync_Obj has not been created yet, the last step throws and the
        /// outer catch logs it.
        /// </summary>
        void Send_Windows_Message_To_User_Control(int message, IntPtr wParam, IntPtr lParam)
        {
           
            try
            {
                foreach (UserControl_Obj_Class Temp_User_Control in Lib_Obj.Lib_List)
                {
                    if (Temp_User_Control.ucMessage_handler_fun != null)
                    {
                        try 
                        { 
                            Temp_User_Control.ucMessage_handler_fun(message, wParam, lParam);
                        }
                        catch
                        {

                        }
                    }
                }
                if (RGB_Sync_Obj.RGB_Sync_Control.ucMessage_handler_fun != null)
                {
                    RGB_Sync_Obj.RGB_Sync_Control.ucMessage_handler_fun(message, wParam, lParam);
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Send_Windows_Message_To_User_Control", XE.Message);
            }
            
        }
        void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           
            DragMove();
        }

        /// <summary>
        /// Start-up sequence. On a first run it shows the agreement dialog, exits if the agreement
        /// is declined, then scans the hardware and starts the web sync. On later runs it reads the
        /// command-line switches and lets Get_Start_Run_Flag choose between loading the libraries
        /// at once and scanning and syncing first. Any exception ends the process.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Log_Fun.Save_to_Log("MainWindow", "Window_Loaded");
            try
            {
               
                // The hook must come first, because every later library load uses m_HandleSource.
                Set_Windows_Hook();
                // Web sync results arrive through this handler, so it is attached before
                // Check_WEB_Sync can start the sync thread.
                Web_Sync_Obj.UI_Event += new IXTELIO_Capability_Event_delegate(Web_Sync_Obj_UI_Event);

                if (E_Window.Check_First_Run())
                {

                    // A first run clears both update switches and uses the key "Update_List", so a
                    // later LIBUPDATE event reloads every library.
                    Boot_Update_Flag = false;
                    Force_Update_Flag = false;
                    Update_Key = "Update_List";
                    var result = E_Window.ShowDialog();
                    
                    // A result of false ends the process at once. A null result is not equal to
                    // false, so it goes on the same way as true.
                    if (result == false)
                    {
                        Log_Fun.Save_to_Log("MainWindow", "Exit");

                        System.Environment.Exit(0);
                    }
                  
                    Start_Up_Setting(0);
                    Ini_Lib_Path();
                    Check_WEB_Sync();
                }
                else
                {

                    Get_Boot_Flag();
                    Start_Up_Setting(1);
                    // With true this call does nothing; the wait view is shown only when the
                    // argument is false.
                    Show_Wait_Window(true);
                    if (Get_Start_Run_Flag() == true)
                    {
                        Load_Lib(true);
                    }
                    else
                    {
                        Ini_Lib_Path();
                        Check_WEB_Sync();
                    }
                }
                if (GCC_Tray != null)
                {
                    GCC_Tray.Show_Try(true);
                }
            }
            catch (Exception)
            {
                Log_Fun.Save_to_Log("MainWindow", "Window_Loaded");
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Reads the command-line switches: "-b" clears Boot_Update_Flag and "-u" clears
        /// Force_Update_Flag, and any other argument is ignored. Both flags are reset to true
        /// first, so calling this again undoes changes made elsewhere. Example: the arguments
        /// "app.exe -b" give Boot false, Force true and Update_Key "Update_List".
        /// </summary>
        void Get_Boot_Flag()
        {
            string[] args = Environment.GetCommandLineArgs();
            try
            {
                Boot_Update_Flag = true;
                Force_Update_Flag = true;
                foreach (string Args in args)
                {
                    if (Args.CompareTo("-b") == 0)
                    {
                        Boot_Update_Flag = false;
                    }
                    else if (Args.CompareTo("-u") == 0)
                    {
                        Force_Update_Flag = false;
                    }
                }
                if (Boot_Update_Flag == false || Force_Update_Flag == false)
                {
                    Update_Key = "Update_List";
                }
                else
                {
                    Update_Key = "Update_List_UpToDate";
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Get_Boot_Flag", XE.Message);
            }
        }
        /// <summary>
        /// Returns true to load the libraries now, or false to check for updates first. The last
        /// start time is kept under the "Start_UP" key and rewritten on every call. Without "-u",
        /// No_Update_Flag picks the rule. Example: the last start was 10 days ago and the setting
        /// is 2; since 10 &gt;= 7, the result is false and an update check runs.
        /// </summary>
        bool Get_Start_Run_Flag()
        {
            bool Return_Flag = true;
            try
            {
                DateTime Now_Time = DateTime.Now;
                DateTime Run_Time = Now_Time;
                if (Force_Update_Flag == true)
                {
                    // The current time is the default value, so with nothing saved the gap is zero
                    // and the libraries load now. A saved value that does not parse also leaves
                    // the result true.
                    if (DateTime.TryParse(Tool_Fun.Get_From_Key("Start_UP", Now_Time.ToString()), out Run_Time) == true)
                    {
                        // t.Days counts whole days only: a gap of 23 hours is 0 days.
                        TimeSpan t = Get_Time_Diff(Run_Time, Now_Time);
                        // Setting 0 follows Boot_Update_Flag. Settings 1 to 4 check once at least
                        // 1, 7, 30 or 90 days have passed. Setting 5 never checks. Any value
                        // outside 0 to 5 matches no case and leaves the result true.
                        switch (Setup_Obj_Page.Setup_info_obj.No_Update_Flag)
                        {
                            case 0:
                                Return_Flag = Boot_Update_Flag;
                                break;
                            case 1:
                                if (t.Days >= 1)
                                {
                                    Return_Flag = false;
                                }
                                else
                                {
                                    Return_Flag = true;
                                }
                                break;
                            case 2:
                                if (t.Days >= 7)
                                {
                                    Return_Flag = false;
                                }
                                else
                                {
                                    Return_Flag = true;
                                }
                                break;
                            case 3:
                                if (t.Days >= 30)
                                {
                                    Return_Flag = false;
                                }
                                else
                                {
                                    Return_Flag = true;
                                }
                                break;
                            case 4:
                                if (t.Days >= 90)
                                {
                                    Return_Flag = false;
                                }
                                else
                                {
                                    Return_Flag = true;
                                }
                                break;
                            case 5:
                                Return_Flag = true;
                                break;
                        }
                    }
                }
                else
                {
                    // When "-u" was given, the result is false, so an update check always runs.
                    Return_Flag = Force_Update_Flag;
                }
                Tool_Fun.Save_To_Key("Start_UP", Now_Time.ToString());
            }
            catch(Exception)
            {
                // Any failure falls back to loading the libraries at once.
                Return_Flag = true;
            }
            return Return_Flag;
        }
        /// <summary>
        /// Returns the absolute time between two dates, so the order of the arguments does not
        /// matter. If anything throws, a zero span is returned.
        /// </summary>
        TimeSpan Get_Time_Diff(DateTime T1, DateTime T2)
        {
            TimeSpan Diff_time = new TimeSpan();
            try
            {
                TimeSpan ts1 = new TimeSpan(T1.Ticks);
                TimeSpan ts2 = new TimeSpan(T2.Ticks);
                Diff_time = ts1.Subtract(ts2).Duration();
            }
            catch(Exception)
            {

            }
            return Diff_time;
        }
        /// <summary>
        /// Applies the language and the window size, creates the tray icon, then calls
        /// Set_Restart_action and Set_Cloud_action on the setup page. When First_run_Flag is 0, the
        /// window stays visible. Otherwise it also stays visible unless "-b" was given; in that
        /// case the saved Startup_Flag decides whether the window starts minimized to the tray.
        /// </summary>
        void Start_Up_Setting(int First_run_Flag)
        {
            Set_UI_Lang();
            // A second call would attach this handler again. Window_Loaded calls the method once
            // on either path.
            Setup_Obj_Page.Setting_Event += new GCC_Main_COMM_Fun.Delegate_Fun_Class.Setting_Page_Event_delegate(Setup_Obj_Page_Setting_Event);
            Setup_Obj_Page.Setup_Page_ini(Lang_Obj);

            // Called once directly, so the saved scale takes effect before the window is shown.
            Setup_Obj_Page_Setting_Event();

            if (First_run_Flag == 0)
            {
                Set_Tray(0);
            }
            else
            {
                if (Boot_Update_Flag == true)
                {
                    Set_Tray(0);
                }
                else
                {
                    Set_Tray(Convert.ToInt32(Setup_Obj_Page.Setup_info_obj.Startup_Flag));
                }
            }
            Setup_Obj_Page.Set_Restart_action();
            Setup_Obj_Page.Set_Cloud_action();
        }
        /// <summary>
        /// Maps Scale_Flag to window sizes that grow in steps of 350 by 200 from 700 by 400; for
        /// example, 2 gives 1400 by 800. Values outside 0 to 4 leave the size unchanged.
        /// </summary>
        void Setup_Obj_Page_Setting_Event()
        {
            switch (Setup_Obj_Page.Setup_info_obj.Scale_Flag)
            {
                case 0:
                    this.Width = 700;
                    this.Height = 400;
                    break;
                case 1:
                    this.Width = 1050;
                    this.Height = 600;
                    break;
                case 2:
                    this.Width = 1400;
                    this.Height = 800;
                    break;
                case 3:
                    this.Width = 1750;
                    this.Height = 1000;
                    break;
                case 4:
                    this.Width = 2100;
                    this.Height = 1200;
                    break;
            }
        }
        /// <summary>
        /// Loads the language resource for the system language and sets the five menu tooltips. A
        /// failure is only logged, and any tooltips set before the failure stay in place.
        /// </summary>
        void Set_UI_Lang()
        {
            try
            {
                Lang_Str = Tool_Fun.Get_System_Lang();
                Lang_Obj = new GCC_Main_COMM_Fun.Lang();
                Lang_Obj.Set_Lang_File_Resource(Lang_Str, "GCC");
                Fun_Menu_But_0.ToolTip = Lang_Obj.Get_Lang("Home");
                Fun_Menu_But_1.ToolTip = Lang_Obj.Get_Lang("Menu");
                Fun_Menu_But_2.ToolTip = Lang_Obj.Get_Lang("File drop");
                Fun_Menu_But_3.ToolTip = Lang_Obj.Get_Lang("Update center");
                Fun_Menu_But_4.ToolTip = Lang_Obj.Get_Lang("Setting");
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Set_UI_Lang", XE.Message);
            }
        }
        /// <summary>
        /// Builds the tray icon from the embedded icon resource. Its tooltip carries the version
        /// string that is looked up, and its close entry uses the localized close text. Sel 1
        /// starts the window minimized and out of the taskbar; any other value leaves the window as
        /// it is. The click handler is attached again on every call.
        /// </summary>
        void Set_Tray(int Sel)
        {
            System.Drawing.Icon Tray_icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("pack://application:,,,/GCC;component/Images/00002.ico", UriKind.RelativeOrAbsolute)).Stream);
            GCC_Tray.ButClick_Fun += new GCC_Tray_Class.TrayClick_delegate(GCC_Tray_ButClick_Fun);
            GCC_Tray.Create_Tray(Tray_icon, "GCC Ver" + GCC_Lib_Loader_Class.Get_Ext_WIN32_LIB_Current_Version("NORRANO Control Center"), Lang_Obj.Get_Lang("Close GCC"));
            if (Sel == 1)
            {
                this.WindowState = System.Windows.WindowState.Minimized;
                this.ShowInTaskbar = false;
            }

        }
        /// <summary>
        /// Tray choices: 0 runs the full shutdown and 1 restores the window. Topmost is turned on
        /// and then off again, which brings the restored window to the front without keeping it
        /// above other windows. Any other value does nothing.
        /// </summary>
        void GCC_Tray_ButClick_Fun(object Sender, int But_Sel)
        {
            try
            {
                switch (But_Sel)
                {
                    case 0:
                        Close_GCC();
                        break;
                    case 1:
                        Topmost = true;
                        this.WindowState = System.Windows.WindowState.Normal;
                        this.Visibility = System.Windows.Visibility.Visible;
                        this.ShowInTaskbar = true;
                        Topmost = false;
                        break;
                }
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// Order of shutdown: hide the tray icon, then give every plug-in SC_CLOSE with zero
        /// parameters, then close the file drop socket, then call Kill_Process.
        /// </summary>
        void Close_GCC()
        {
            GCC_Tray.Show_Try(false);
            Send_Windows_Message_To_User_Control(SC_CLOSE, (IntPtr)0, (IntPtr)0);
            if (File_Drop != null)
            {
                File_Drop.CloseEvent();
            }
            Tool_Fun.Kill_Process("GCC", true);
        }

        private void Display_Frame_Navigated(object sender, NavigationEventArgs e)
        {

        }

        /// <summary>
        /// BtnClose only hides the window and its taskbar entry. The process keeps running, and the
        /// tray's restore choice brings the window back. Minimise and close both also drop any
        /// instruction box.
        /// </summary>
        private void CornerBtnClick(object sender, RoutedEventArgs e)
        {
            Button SenderButton = (Button)sender;

            try
            {
                switch (SenderButton.Name)
                {
                    case ("BtnMinimise"):
                        this.Visibility = System.Windows.Visibility.Visible;
                        this.WindowState = System.Windows.WindowState.Minimized;
                        this.ShowInTaskbar = true;
                        ShowInstructionBox(false);
                        break;
                    case ("BtnClose"):
                        this.Visibility = System.Windows.Visibility.Collapsed;
                        this.ShowInTaskbar = false;
                        ShowInstructionBox(false);
                        break;
                    case ("BtnInstruction"):
                        // The instruction button opens a box only when none is showing. Closing a
                        // box is left to that box's own close button.
                        if (Message_Area_Grid.Visibility == System.Windows.Visibility.Collapsed)
                        {
                            ShowInstructionBox();  
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Loads the plug-in libraries and rebuilds the device view. With Ini_flag true,
        /// Ini_Lib_Path re-resolves every library, each one is loaded afresh, and then the RGB sync
        /// control and the update center are created if they do not exist yet. With false,
        /// Reload_Lib_Path only appends newly found libraries. Libraries not loaded yet are then
        /// loaded, and loaded ones are reloaded only when named in ReLoad_Class_List.
        /// </summary>
        public void Load_Lib(bool Ini_flag = true, List<string> ReLoad_Class_List = null)
        {
            try
            {
                Log_Fun.Save_to_Log("Load_Lib", "Start_Load_Lib ");
                // Every library gets the same callback into Event_Fun. The callback is null if the
                // reflection lookup fails.
                Delegate FuncPage_Delegate = Get_Delegate_Fun();
                
                if (Ini_flag)
                {
                    Ini_Lib_Path();
                    foreach (UserControl_Obj_Class User_Control_Lib in Lib_Obj.Lib_List)
                    {
                        try
                        {
                            Log_Fun.Save_to_Log("[MSG 004-1]", "Start Load Lib " + User_Control_Lib.Class_Name);
                            // Each library loads inside its own try, so one failure does not stop
                            // the rest. Each also receives m_HandleSource.Handle, so
                            // Set_Windows_Hook must already have run.
                            User_Control_Lib.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(User_Control_Lib.Class_Name, User_Control_Lib.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                            System.Environment.CurrentDirectory.ToString();
                            Log_Fun.Save_to_Log("[MSG 004-2]", "End Load Lib " + User_Control_Lib.Class_Name);
                        }
                        catch (Exception xe)
                        {
                            Log_Fun.Save_to_Log("GBT SW", xe.Message);
                        }
                    }
                    Log_Fun.Save_to_Log("[MSG 005]", "End Load Lib");
                    Ini_RGB_Sync_Obj();
                    Ini_Update_Center_Obj();
                }
                else
                {
                    Reload_Lib_Path();
                    foreach (UserControl_Obj_Class User_Control_Lib in Lib_Obj.Lib_List)
                    {
                        try
                        {
                            if (User_Control_Lib.UI_Controler == null)
                            {
                                Log_Fun.Save_to_Log("[MSG 004-5]", "Start ReLoad Lib " + User_Control_Lib.Class_Name);
                                User_Control_Lib.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(User_Control_Lib.Class_Name, User_Control_Lib.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                                Log_Fun.Save_to_Log("[MSG 004-6]", "EndRe Load Lib " + User_Control_Lib.Class_Name);
                            }
                            else if(ReLoad_Class_List!=null)
                            {
                                foreach(string temp_str in ReLoad_Class_List)
                                {
                                    if(User_Control_Lib.Class_Name.CompareTo(temp_str)==0)
                                    {
                                        Log_Fun.Save_to_Log("[MSG 004-7]", "Start ReLoad Lib " + User_Control_Lib.Class_Name);
                                        User_Control_Lib.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(User_Control_Lib.Class_Name, User_Control_Lib.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                                        Log_Fun.Save_to_Log("[MSG 004-8]", "End ReLoad Lib " + User_Control_Lib.Class_Name);
                                    }
                                }
                            }
                        }
                        catch (Exception xe)
                        {
                            Log_Fun.Save_to_Log("GBT SW", xe.Message);
                        }
                    }
                }
                Create_Device_List();
                Log_Fun.Save_to_Log("[MSG 009]", "Create_Device_List()");
                // When there are devices, the full menu and the home page come up. With none, only
                // the update button remains, and the frame shows the web page if Check_WEB_Exists
                // returns text, or the loading page otherwise.
                if (Device_List.Count != 0)
                {
                    Ini_RGB_Sync();
                }
                else
                {
                    Set_Menu(0);
                    string Temp_str = "";
                    Download_Lib_Class.Check_WEB_Exists("https://www.vendor.example/WebPage/942/global/", out Temp_str);
                    if (Temp_str.Length != 0)
                    {
                        Display_Frame.Navigate(Web_Page);
                    }
                    else
                    {
                        Display_Frame.Navigate(L_Page);
                    }
                    Log_Fun.Save_to_Log("[MSG 009]", "No Device:" + Device_List.Count.ToString());
                }

                // The wait view closes on both paths.
                Close_Wait_Window();
                Log_Fun.Save_to_Log("[MSG 009]", "Load_Lib()");
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("GBT SW", xe.Message);
            }
        }

        void Ini_RGB_Sync()
        {
            // Builds the full menu and opens the home page, then keeps only Cap_RGB devices in
            // mDevice_List before the saved sync flags are applied.
            Set_Menu(1);
            Menu_Select(0);
            mDevice_List = Device_Info_Class.Get_Device_List_From_Cap(Capability_Keys.Cap_RGB, ref Device_List);
            Set_Device_RGB_Sync_By_Flag();
            Log_Fun.Save_to_Log("[MSG 009]", "Have Device:" + Device_List.Count.ToString());
        }

        /// <summary>
        /// Only a false argument shows the wait view. Start-up passes true, so nothing happens at
        /// that point.
        /// </summary>
        void Show_Wait_Window(bool IS_Start=false)
        {
            if (IS_Start == false)
            {
                Wait_Message_View.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Also reveals gridMain, so the first load that finishes makes the main grid visible.
        /// </summary>
        void Close_Wait_Window()
        {
            if (gridMain.Visibility != Visibility.Visible)
            {
                gridMain.Visibility = Visibility.Visible;
            }
            Wait_Message_View.Visibility = Visibility.Collapsed;

        }


        /// <summary>
        /// Args must be a boxed bool. The cast sits outside the try, so any other value throws to
        /// the caller. Temp_Window is replaced on every call.
        /// </summary>
        void Show_Load_Windows(object Args)
        {
            Temp_Window = new LoadWindow();
            bool Start_Load_Flag = (bool)Args;
            try
            {
                Temp_Window.Set_Style(Start_Load_Flag);
                Temp_Window.Set_Mesage(Lang_Obj.Get_Lang("Please Wait"));
                Temp_Window.Show();
            }
            catch(Exception x)
            {
                Log_Fun.Save_to_Log("Show_Load_Windows", x.Message);
                Close_Wait_Window();
            }
        }
        /// <summary>
        /// Rescans the hardware and rebuilds the library list only when Get_Class_Map_From_File
        /// returns a non-zero value. Otherwise Lib_List and Download_Lib_List keep their previous
        /// contents.
        /// </summary>
        void Ini_Lib_Path()
        {
            try
            {
                if (Lib_Obj.Get_Class_Map_From_File() != 0)
                {
                    Search_Obj.Search_All_Devices();
                    Log_Fun.Save_to_Log("[MSG 001]", "Start Search_All_Devices count:" + Search_Obj.Devices_List.Count.ToString());
                    Get_Lib_Path();
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Ini_Lib_Path", XE.Message);
            }
        }

        /// <summary>
        /// Starts the web sync for the libraries in Download_Lib_List; nothing happens while that
        /// list is empty. Before the thread starts, the device list is rebuilt, so the update
        /// queries that follow have devices to ask. The result comes back through
        /// Web_Sync_Obj_UI_Event.
        /// </summary>
        public void Check_WEB_Sync()
        {
            try
            {
                if(Download_Lib_List.Count!=0)
                {
                    Cheeck_Folder();
                    Show_Wait_Window(false);
                    Log_Fun.Save_to_Log("[MSG 006]", "Check_WEB_Sync:Get MB Update LIB");
                    // Only this one library is loaded here, and only if it is listed but has no
                    // controller yet. The other libraries wait for Load_Lib.
                    UserControl_Obj_Class Temp_User_Control_Info = Lib_Obj.Lib_List.Find(X => X.Class_Name.CompareTo("GBT_MB_Update.GBT_MB_UpdateControl") == 0);
                    if (Temp_User_Control_Info != null)
                    {
                        if(Temp_User_Control_Info.UI_Controler== null)
                        {
                            try
                            {
                                Delegate FuncPage_Delegate = Get_Delegate_Fun();
                                Temp_User_Control_Info.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(Temp_User_Control_Info.Class_Name, Temp_User_Control_Info.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                            }
                            catch (Exception XE1)
                            {
                                Log_Fun.Save_to_Log("Check_WEB_Sync", XE1.Message);
                            }
                        }
                    }

                    Create_Device_List();
                    Log_Fun.Save_to_Log("[MSG 006-1]", "Check_WEB_Sync:Get MB Update LIB Success");
                    // A background thread, so a sync that is still running does not keep the
                    // process alive at exit.
                    Web_Sync_Thread = new Thread(new ParameterizedThreadStart(Web_Sync_Obj.Start_Web_Sync));
                    Web_Sync_Thread.IsBackground = true;
                    Web_Sync_Thread.Start(Download_Lib_List);
                    
                }

            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Check_WEB_Sync", XE.Message);
            }
        }

        /// <summary>
        /// Makes sure the Lib\Download folder under the run path exists before a sync. Errors are
        /// only logged.
        /// </summary>
        void Cheeck_Folder()
        {
            try
            {
                string Tmep_Path = Tool_Fun.Get_Current_Run_Path() + "\\Lib\\Download";
                if (!Directory.Exists(Tmep_Path))
                {
                    Directory.CreateDirectory(Tmep_Path);
                }
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("Cheeck_Folder", xe.Message);
            }
        }
        /// <summary>
        /// Handles the web sync result. Both update lists are reset, then filled from the JSON
        /// under "Update_List" and "Update_List_UpToDate" of the last matching entry. A missing key
        /// or bad JSON sets both lists to null, which Get_Update_info_List reads as no web update
        /// info. Each plug-in is then asked for its own updates.
        /// </summary>
        void Web_Sync_Obj_UI_Event(List<Device_Capability_Desp> ltEventargs)
        {

            if (Update_List != null)
            {
                Update_List.Clear();
            }
            else
            {
                Update_List = new List<UpdateItemInfo>();
            }
            if (Show_Update_List != null)
            {
                Show_Update_List.Clear();
            }
            else
            {
                Show_Update_List = new List<UpdateItemInfo>();
            }

            if (ltEventargs != null)
            {
                foreach (Device_Capability_Desp Temp_Desp in ltEventargs)
                {
                    // Accepts only the GCC-category entry named "LIB Update". The flag test passes
                    // only when Support_Flag sets no bit outside Capability_Keys.Cap_Update.
                    if (((Temp_Desp.Support_Flag | (int)Capability_Keys.Cap_Update) == (int)Capability_Keys.Cap_Update) &&
                            Temp_Desp.Device_Category_ID == (int)Category_ID_Enum.GCC &&
                            Temp_Desp.Device_Desp_Name.CompareTo("LIB Update") == 0)
                    {
                        try
                        {
                            string tempstr = Temp_Desp.Ext_Desp["Update_List"];
                            Update_List = Json_Fun.From_Json_String(tempstr, typeof(List<UpdateItemInfo>)) as List<UpdateItemInfo>;

                            tempstr = Temp_Desp.Ext_Desp["Update_List_UpToDate"];
                            Show_Update_List = Json_Fun.From_Json_String(tempstr, typeof(List<UpdateItemInfo>)) as List<UpdateItemInfo>;
                        }
                        catch(Exception)
                        {
                            Update_List = null;
                            Show_Update_List = null;
                        }
                    }
                }
            }
            Log_Fun.Save_to_Log("[MSG 007-1]", "Web_Sync_Obj_UI_Event:Get lib info from WEB OK");
            Get_User_Control_Update_Info(Update_List, Show_Update_List);
        }
        Delegate Get_Delegate_Fun()
        {
            try
            {
                // Found by reflection through its name, so Event_Fun must stay public and keep the
                // IXTELIO_Capability_Event_delegate signature. Otherwise GetMethod or CreateDelegate
                // fails, this method returns null, and every plug-in is set up with a null
                // callback.
                MethodInfo info = this.GetType().GetMethod("Event_Fun");
                return Delegate.CreateDelegate(typeof(IXTELIO_Capability_Event_delegate), this, info);
            }
            catch(Exception )
            {
                return null;
            }
        }
        /// <summary>
        /// Finds the library that serves Cap_Sidekick for the given device and calls its public
        /// Register_Hotkey method by reflection, with the window handle as the only argument.
        /// Nothing happens if the library, its controller or the method is missing, and exceptions
        /// are swallowed.
        /// </summary>
        void Set_Monitor_Reg_Fun(Device_Capability_Desp Temp_Cap)
        {
            Adapter.Invoke(delegate
            {
                try
                {
                    object[] args = { m_HandleSource.Handle };

                    UserControl_Obj_Class Temp_User_Control_Info = Find_Sel_UserControl(Capability_Keys.Cap_Sidekick, Temp_Cap);
                    if (Temp_User_Control_Info != null)
                    {
                        IGBT_Usercontrol_Interface Temp_UserControl = Temp_User_Control_Info.UI_Controler;
                        if (Temp_UserControl != null)
                        {
                            MethodInfo info = Temp_UserControl.GetType().GetMethod("Register_Hotkey");
                            if (info != null)
                            {
                                info.Invoke(Temp_UserControl, args);
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }, null);
        }

        /// <summary>
        /// Callback for every plug-in, handled in one of two modes set by Do_Update_Flag. When the
        /// flag is false, the category of the first entry picks a rebuild, an update center event
        /// or a page switch. When it is true, the event is read as an update reply, and clearing
        /// the flag releases the wait in Get_User_Control_Update_Info. An empty list in the first
        /// mode makes First() throw, and that is logged.
        /// </summary>
        public void Event_Fun(List<Device_Capability_Desp> ltEventargs)
        {
            try
            {
                lock (Lockojb)
                {

                    Adapter.Invoke(delegate
                    {
                        try
                        {

                           

                            if (Do_Update_Flag == false)
                            {
                                Device_Capability_Desp TD = ltEventargs.First();
                                if (TD != null)
                                {
                                    switch (TD.Device_Category_ID)
                                    {
                                        // Library-update events and the default case rebuild the
                                        // devices, restore the current page and reapply RGB sync.
                                        // Monitor events do the same but skip the RGB step.
                                        case (int)Category_ID_Enum.LIB_Update:
                                            Create_Device_List();
                                            SetUI_To_Current_Device();
                                            Ini_RGB_Sync();
                                            break;

                                        case (int)Category_ID_Enum.GCC:
                                            Process_Update_Center_Event(ltEventargs);
                                            break;
                                        case (int)Category_ID_Enum.Monitor:
                                            Directory.GetCurrentDirectory();
                                            Create_Device_List();
                                            SetUI_To_Current_Device();
                                            break;
                                        default:
                                            // An entry with a "change" key acts only when its
                                            // Support_Flag is exactly Cap_RGB. In that case the
                                            // view switches to that device's RGB page. Without the
                                            // key, the device list and UI are rebuilt.
                                            if (TD.Ext_Desp.ContainsKey("change") == true)
                                            {
                                                if (TD.Ext_Desp["change"] != null && (TD.Support_Flag == (int)Capability_Keys.Cap_RGB))
                                                {
                                                    Page_Nav.Current_Cap = Capability_Keys.Cap_RGB;
                                                    Device_Click_Fun(TD);
                                                }
                                            }
                                            else
                                            {
                                                Create_Device_List();
                                                SetUI_To_Current_Device();
                                                Ini_RGB_Sync();
                                            }
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // An empty reply still ends the wait for the current plug-in.
                                if (ltEventargs.Count == 0)
                                {
                                    Do_Update_Flag = false;
                                }
                                else 
                                {
                                    Device_Capability_Desp TD = ltEventargs.First();
                                    if (TD != null)
                                    {
                                        if (TD.Device_Category_ID == (int)Category_ID_Enum.GCC)
                                        {
                                            // In this mode, update center events also clear
                                            // Do_Update_Flag, inside Process_Update_Center_Event.
                                            Process_Update_Center_Event(ltEventargs);
                                        }
                                        else 
                                        {
                                            // Replies that carry Ext_Desp are kept for
                                            // Get_Update_info_List. The flag is cleared either
                                            // way, so a reply without data still moves the wait on
                                            // to the next plug-in.
                                            if (TD.Ext_Desp != null)
                                            {
                                                User_Control_Update_List.Add(TD);

                                                Log_Fun.Save_to_Log("Get Update Event", TD.Device_Desp_Name);
                                            }
                                            Do_Update_Flag = false;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception xe)
                        {
                            Log_Fun.Save_to_Log("Event_Fun", xe.Message);
                        }
                    }, null);
                }
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("Event_Fun", xe.Message);
            }
        }
        /// <summary>
        /// Adds paths for libraries of the current devices that Lib_List lacks, without clearing
        /// anything; Load_Lib(false) uses it. Find_USB_Name turns true only when a new map entry is
        /// added. A device whose mapped class is already listed therefore still goes through the
        /// Get_Classname_From_GV_Load lookup.
        /// </summary>
        public void Reload_Lib_Path()
        {
            try
            {
                string Ext_Lib_Class_name = "";
                bool Find_USB_Name;
                Log_Fun.Save_to_Log("Reload_Lib_Path", "Start Get_Lib_Path");
                foreach (System_Device_Class Device_Temp in Search_Obj.Devices_List)
                {
                    Find_USB_Name = false;
                    foreach (Lib_Map_Class Temp_Map_info in Lib_Obj.Class_Map_List)
                    {
                        if ((Device_Temp.HARDWAREID.IndexOf(Temp_Map_info.HW_ID)) != -1)
                        {
                            if ((Lib_Obj.Lib_List.FindIndex(X => X.Class_Name.CompareTo(Temp_Map_info.Class_name) == 0)) == -1)
                            {
                                Lib_Obj.Get_Lib_Path(Temp_Map_info.Class_name);
                                Log_Fun.Save_to_Log("Reload_Lib_Path", "HW_ID:" + Device_Temp.HARDWAREID + " Class_name:" + Temp_Map_info.Class_name);
                                Find_USB_Name = true;
                            }
                        }
                    }
                    if (Find_USB_Name == false)
                    {
                        Ext_Lib_Class_name = Lib_Obj.Get_Classname_From_GV_Load(Device_Temp.HARDWAREID, true);
                        if (Ext_Lib_Class_name.Length != 0)
                        {
                            if ((Lib_Obj.Lib_List.FindIndex(X => X.Class_Name.CompareTo(Ext_Lib_Class_name) == 0)) == -1)
                            {
                                Lib_Obj.Get_Lib_Path(Ext_Lib_Class_name);
                                Log_Fun.Save_to_Log("Reload_Lib_Path", "HW_ID:" + Device_Temp.HARDWAREID + " Class_name:" + Ext_Lib_Class_name);
                            }
                        }
                    }
                }
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("Reload_Lib_Path", xe.Message);
            }
        }
        /// <summary>
        /// Rebuilds the library list from scratch. Lib_List and Lib_Dll_List are emptied, then
        /// every device's hardware ID is matched against the class map, with
        /// Get_Classname_From_GV_Load as the fallback when no map entry matches.
        /// Lib_Obj.Get_Lib_Path is called for every match, including repeats when several devices
        /// share a class; only Download_Lib_List is kept free of duplicates.
        /// </summary>
        public void Get_Lib_Path()
        {
            try
            {
                bool Find_USB_Name;
                string Ext_Lib_Class_name = "";

                // The two seeded names are always part of the sync request, even when there are no
                // devices.
                Download_Lib_List.Clear();
                Download_Lib_List.Add("GCC.MainWindow");
                Download_Lib_List.Add("IXTELIO_RGB_Sync_Control.RGB_Sync_UI");

                if (Lib_Obj.Lib_List.Count != 0)
                {
                    Lib_Obj.Lib_List.Clear();
                }
                if (Lib_Obj.Lib_Dll_List.Count != 0)
                {
                    Lib_Obj.Lib_Dll_List.Clear();
                }
                Log_Fun.Save_to_Log("[MSG 002]", "Start Get_Lib_Path");
                foreach (System_Device_Class Device_Temp in Search_Obj.Devices_List)
                {
                    Find_USB_Name = false;
                    foreach (Lib_Map_Class Temp_Map_info in Lib_Obj.Class_Map_List)
                    {
                        if ((Device_Temp.HARDWAREID.IndexOf(Temp_Map_info.HW_ID)) != -1)
                        {
                            Lib_Obj.Get_Lib_Path(Temp_Map_info.Class_name);
                            if (Download_Lib_List.FindIndex(X => X == Temp_Map_info.Class_name) == -1)
                            {
                                Download_Lib_List.Add(Temp_Map_info.Class_name);
                            }
                            Log_Fun.Save_to_Log("[MSG 003-2]", "HW_ID:" + Device_Temp.HARDWAREID + " Class_name:" + Temp_Map_info.Class_name);
                            Find_USB_Name = true;
                        }
                    }
                    if (Find_USB_Name == false)
                    {
                        Ext_Lib_Class_name = Lib_Obj.Get_Classname_From_GV_Load(Device_Temp.HARDWAREID, true);
                        if (Ext_Lib_Class_name.Length != 0)
                        {
                            Lib_Obj.Get_Lib_Path(Ext_Lib_Class_name);
                            if (Download_Lib_List.FindIndex(X => X == Ext_Lib_Class_name) == -1)
                            {
                                Download_Lib_List.Add(Ext_Lib_Class_name);
                            }
                            Log_Fun.Save_to_Log("[MSG 003-2]", "HW_ID:" + Device_Temp.HARDWAREID + " Class_name:" + Ext_Lib_Class_name);
                        }
                    }
                }

                Log_Fun.Save_to_Log("[MSG 003-3]", "Searh Lib Path Finish");
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("GBT SW", xe.Message);
            }
        }

        /// <summary>
        /// Handles update center events. Do_Update_Flag is cleared first. Then the first key found,
        /// checked in the order LIBUPDATE, MSG_SHOW, MSG_OFF, PAGE_NAV, decides what happens:
        /// LIBUPDATE leaves the update page and reloads every library or returns home, depending on
        /// Update_Key. MSG_SHOW and MSG_OFF show or hide the wait view, and PAGE_NAV records the
        /// second update page for the first-use check. Only the first entry of the list is read.
        /// </summary>
        void Process_Update_Center_Event(List<Device_Capability_Desp> ltEventargs)
        {
            Log_Fun.Save_to_Log("Process_Update_Center_Event", "Do_Update_Flag = " + Do_Update_Flag.ToString());
            Device_Capability_Desp TD = ltEventargs.First();
                
               
            Do_Update_Flag = false;
            if (TD.Ext_Desp.ContainsKey("LIBUPDATE") == true)
            {
                Update_Page_Flag = false;
                Display_Area_Grid.Visibility = Visibility.Visible;
                FD_Area_Grid.Visibility = Visibility.Collapsed;
                Update_Grid.Visibility = Visibility.Collapsed;
                if (Update_Key.CompareTo("Update_List") == 0)
                {
                    Show_Wait_Window(false);
                    // Re-reading the switches restores the flags from the command line, so flags
                    // that Get_Update_info_List set to true go back to their start-up values.
                    Get_Boot_Flag();
                    Load_Lib(true);
                }
                else
                {
                    Menu_Select(0);
                }
            }
            else if (TD.Ext_Desp.ContainsKey("MSG_SHOW") == true)
            {
                Show_Wait_Window(false);
            }
            else if (TD.Ext_Desp.ContainsKey("MSG_OFF") == true)
            {
                Close_Wait_Window();
            }
            else if (TD.Ext_Desp.ContainsKey("PAGE_NAV") == true)
            {
                Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Update_Page_2;
                Check_Page_IS_First();
            }
        }

        /// <summary>
        /// Rebuilds Device_List from the devices each loaded library reports in lstEventArgs. The
        /// saved sync list is handed to Add_Device along with each descriptor. Afterwards the
        /// capability list is recomputed and the function buttons are redrawn with device ID -1.
        /// </summary>
        void Create_Device_List()
        {
            try
            {
                int Lib_Index = 0;
              
                Device_List.Clear();
                List<Device_Info_Class> Temp_Sync_Info = Get_Sync_info();
                for (Lib_Index = 0; Lib_Index < Lib_Obj.Lib_List.Count; Lib_Index++)
                {
                    UserControl_Obj_Class Temp_User_Control_Obj = Lib_Obj.Lib_List[Lib_Index];
                    // A library whose load failed has no controller and contributes no devices.
                    if (Temp_User_Control_Obj.UI_Controler != null)
                    {
                        if (Temp_User_Control_Obj.UI_Controler.lstEventArgs != null)
                        {
                            foreach (Device_Capability_Desp Device_Cap in Temp_User_Control_Obj.UI_Controler.lstEventArgs)
                            {
                                // Lib_Index is the library's position in Lib_List. Later lookups
                                // index Lib_List with it, so Lib_List must not change order until
                                // the next rebuild.
                                Device_Info_Class.Add_Device(ref Device_List, Device_Cap, Lib_Index, Temp_Sync_Info);
                            }
                        }
                    }
                }
                // List.Sort is not stable, so devices of the same category may change order
                // between rebuilds.
                Device_List.Sort((x, y) => x.Device_Cap.Device_Category_ID.CompareTo(y.Device_Cap.Device_Category_ID));                 
                All_Cap_List=Device_Info_Class.Get_All_Cap(ref Device_List);
                Show_Fun_But(All_Cap_List,-1);
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Create_Device_List", XE.Message);
            }
            
        }

        void ADD_DEBUG_Device_Fun(ref List<Device_Info_Class> Device_List)
        {

        }
       
        /// <summary>
        /// Rebuilds the device column for one capability and replaces mDevice_List with the devices
        /// that serve it. Named elements are registered by row index, so a name left over from an
        /// earlier build is reused for the new row.
        /// </summary>
        void Show_Device_But(Capability_Keys Cap)
        {
            S_Device_Grid.Children.Clear();
            S_Device_Grid.RowDefinitions.Clear();
            mDevice_List = Device_Info_Class.Get_Device_List_From_Cap(Cap, ref Device_List);
            if(Cap==Capability_Keys.Cap_RGB)
            {
               
                // The sync-all button text is set from the new mDevice_List before the rows are
                // drawn.
                Set_Sync_All_But();
            }
            else
            {
                Sync_But.Visibility = Visibility.Collapsed;
            }
            for (int Index = 0; Index < mDevice_List.Count; Index++)
            {
                try
                {
                    RowDefinition D_Row = new RowDefinition();
                    // Each device gets a 204-px row. In Cap_RGB mode the sync border, the "SYNC"
                    // label and the switch share the row with the device button.
                    D_Row.Height = new GridLength(204);
                    S_Device_Grid.RowDefinitions.Add(D_Row);
                    // The device button, the sync border, the label and the switch all go in the
                    // same row and column, drawn in that order.
                    S_Device_Grid.Children.Add(Create_Device_Button(mDevice_List[Index].Device_Cap, Index));

                    if (Cap == Capability_Keys.Cap_RGB)
                    {
                        S_Device_Grid.Children.Add(Create_Sync_Border(Index));
                        // The SYNC label and switch are added only when a library serves Cap_RGB
                        // for this device.
                        int Lib_Index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, mDevice_List[Index].Device_Cap, Device_List);
                        if (Lib_Index != -1)
                        {
                            ToggleButton Temp_Tog_Button = Create_Device_Sync_Button(Lib_Index, Index);
                            TextBlock Sync_Text = new TextBlock();
                            Sync_Text.FontSize = 20;
                            Sync_Text.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
                            Sync_Text.Text = "SYNC";
                            Sync_Text.Margin = new Thickness(30, 145, 100, 0);
                            Grid.SetColumn(Sync_Text, 0);
                            Grid.SetRow(Sync_Text, Index);

                            S_Device_Grid.Children.Add(Sync_Text);
                            S_Device_Grid.Children.Add(Temp_Tog_Button);
                        }
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Builds the frame for row Index, visible only when that device is synced. It is
        /// registered as "Device_Sync_border_N", so Set_Sync_Border_Status can reach it by row
        /// index. Returns null if anything throws.
        /// </summary>
        Border Create_Sync_Border(int Index)
        {
            Border Temp_Border = new Border();
            try
            {
                Temp_Border.BorderThickness = new Thickness(3);
                Temp_Border.Width = 134;
                Temp_Border.Height = 134;
                Temp_Border.CornerRadius = new CornerRadius(12);
                Temp_Border.BorderBrush = this.FindResource("BG_Color") as System.Windows.Media.Brush;
                Temp_Border.VerticalAlignment = VerticalAlignment.Top;
                if (mDevice_List[Index].isSync == true)
                {
                    Temp_Border.Visibility = Visibility.Visible;
                }
                else
                {
                    Temp_Border.Visibility = Visibility.Collapsed;
                }
                Grid.SetColumn(Temp_Border, 0);
                Grid.SetRow(Temp_Border, Index);
                string button_name = "Device_Sync_border_" + Index.ToString();
                // RegisterName throws when a name is already registered, so a name left from an
                // earlier rebuild is removed first.
                if (this.FindName(button_name) != null)
                {
                    this.UnregisterName(button_name);
                }
                this.RegisterName(button_name, Temp_Border);
            }
            catch (Exception)
            {
                Temp_Border = null;
            }
            return Temp_Border;
        }
        /// <summary>
        /// Builds the device button for row Index. Tag holds the device descriptor read by
        /// Device_But_Click and Set_Select_Device_But, and Uid holds the row. The three image
        /// brushes go into Background, BorderBrush and Foreground for the button style to use.
        /// Categories without images of their own, including unknown ones, use the MB set.
        /// </summary>
        Button Create_Device_Button(Device_Capability_Desp New_Devcie_But, int Index)
        {
            Button Return_hButton = new Button();
            Return_hButton.ToolTip = Get_Tip_string((Category_ID_Enum)New_Devcie_But.Device_Category_ID);
            Return_hButton.Width = 134;
            Return_hButton.Tag = New_Devcie_But;
            Return_hButton.Uid = Index.ToString();
            Return_hButton.Style = this.FindResource("Pic_But_Style_2") as System.Windows.Style;
            Return_hButton.Click += new RoutedEventHandler(Device_But_Click);
            Grid.SetColumn(Return_hButton, 0);
            Grid.SetRow(Return_hButton, Index);
            try
            {
                switch (New_Devcie_But.Device_Category_ID)
                {
                    case (int)Category_ID_Enum.AIO_Cooler:
                        Return_hButton.Background = this.FindResource("AIODefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("AIOHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("AIOClick") as ImageBrush;
        
                        break;
                    case (int)Category_ID_Enum.Case:
                        Return_hButton.Background = this.FindResource("CaseDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("CaseHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("CaseClick") as ImageBrush;
          
                        break;
                    case (int)Category_ID_Enum.CpuCooler:
                        Return_hButton.Background = this.FindResource("CoolerDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("CoolerHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("CoolerClick") as ImageBrush;

                        break;
                    case (int)Category_ID_Enum.Fan_Hub:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;

                        break;
                    case (int)Category_ID_Enum.Speaker:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Headphone:
                        Return_hButton.Background = this.FindResource("HeadsetDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("HeadsetHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("HeadsetClick") as ImageBrush;
                        break;

                    case (int)Category_ID_Enum.Keyboard:
                        Return_hButton.Background = this.FindResource("KBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("KBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("KBClick") as ImageBrush;

                        break;

                    case (int)Category_ID_Enum.Soundcard:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;

                        break;

                    case (int)Category_ID_Enum.MB:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.SSD:
                        Return_hButton.Background = this.FindResource("SSDDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("SSDHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("SSDClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Monitor:
                        Return_hButton.Background = this.FindResource("MonitorDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MonitorHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MonitorClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Mouse:
                        Return_hButton.Background = this.FindResource("MouseDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MouseHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MouseClick") as ImageBrush;
                        break;

                    case (int)Category_ID_Enum.NoteBook:
                        Return_hButton.Background = this.FindResource("NBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("NBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("NBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.SSD_LASER_STAND:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.PSU:
                        Return_hButton.Background = this.FindResource("PSUDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("PSUHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("PSUClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Ram:
                        Return_hButton.Background = this.FindResource("RAMDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("RAMHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("RAMClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.LIB_Update:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.GCC:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Motion_Mechine:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.VgaCard:
                        Return_hButton.Background = this.FindResource("VGADefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("VGAHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("VGAClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.RGBFusion2_0:
                        Return_hButton.Background = this.FindResource("VGADefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("VGAHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("VGAClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.Liginting_Extender:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    case (int)Category_ID_Enum.RGB_LED:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                    default:
                        Return_hButton.Background = this.FindResource("MBDefault") as ImageBrush;
                        Return_hButton.BorderBrush = this.FindResource("MBHover") as ImageBrush;
                        Return_hButton.Foreground = this.FindResource("MBClick") as ImageBrush;
                        break;
                }
                string button_name = "Device_But_" + Index.ToString();
                if (this.FindName(button_name) != null)
                {
                    this.UnregisterName(button_name);
                }
                this.RegisterName(button_name, Return_hButton);
            }
            catch (Exception)
            {
                Return_hButton = null;
            }
            return Return_hButton;
        }
        /// <summary>
        /// Tooltip text for each category. Several categories return the name of the Fan_Hub enum
        /// member, and unknown categories give an empty string.
        /// </summary>
        String Get_Tip_string(Category_ID_Enum Sel)
        {
            String temp_str = "";
            switch(Sel)
            {
                case Category_ID_Enum.AIO_Cooler:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();
                    break;
                case Category_ID_Enum.Case:
                    temp_str = "Chassis";
                    break;
                case Category_ID_Enum.CpuCooler:
                    temp_str = "AIO Cooler";     
                    break;
                case Category_ID_Enum.Fan_Hub:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();     
                    break;
                case Category_ID_Enum.Speaker:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();   
                    break;
                case Category_ID_Enum.Headphone:
                    temp_str = "Hedset";
                    break;

                case Category_ID_Enum.Keyboard:
                    temp_str = "Keyboard";
                    break;
                case Category_ID_Enum.Soundcard:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();
                    break;

                case Category_ID_Enum.MB:
                    temp_str = "Motherboard";
                    break;
                case Category_ID_Enum.SSD:
                    temp_str = "SSD";
                    break;
                case Category_ID_Enum.Monitor:
                    temp_str = "Monitor";
                    break;
                case Category_ID_Enum.Mouse:
                    temp_str = "Mouse";
                    break;

                case Category_ID_Enum.NoteBook:
                    temp_str = "Laptop";
                    break;
                case Category_ID_Enum.SSD_LASER_STAND:
                    temp_str = "SSD";
                    break;
                case Category_ID_Enum.PSU:
                    temp_str = "PSU";
                    break;
                case Category_ID_Enum.Ram:
                    temp_str = "Memory";
                    break;
                case Category_ID_Enum.LIB_Update:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();
                    break;
                case Category_ID_Enum.Motion_Mechine:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();      
                    break;

                case Category_ID_Enum.VgaCard:
                    temp_str = "Graphics Card";
  
                    break;
                case Category_ID_Enum.RGBFusion2_0:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();
                    break;
                case Category_ID_Enum.Liginting_Extender:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();    
                    break;
                case Category_ID_Enum.RGB_LED:
                    temp_str = Category_ID_Enum.Fan_Hub.ToString();
                    break;
                default:
             
                    temp_str = "";
                    break;
            }
            return temp_str;
        }
        void Device_But_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
                Device_Capability_Desp But_Tag = ((Button)sender).Tag as Device_Capability_Desp;
                
                Device_Click_Fun(But_Tag);
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("GBT SW", XE.Message);
            }
        }
        /// <summary>
        /// Makes the given device current, shows the device display area and opens the page for the
        /// current capability. Both the device buttons and the RGB switch in Event_Fun use it.
        /// </summary>
        void Device_Click_Fun(Device_Capability_Desp But_Tag)
        {
            try
            {

                Page_Nav.Current_Device_But = But_Tag;
                Display_Area_Grid.Visibility = Visibility.Visible;
                FD_Area_Grid.Visibility = Visibility.Collapsed;
                Update_Grid.Visibility = Visibility.Collapsed;
                Show_Cap_UI_2(Page_Nav.Current_Cap, But_Tag);
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("GBT SW", XE.Message);
            }
        }
        /// <summary>
        /// Redraws the function buttons, one per capability. Column 0 has zero width, and button N
        /// sits in column N+1, 530 px wide. With more than five capabilities, the next arrow shows
        /// and the previous arrow hides. With five or fewer, the arrows keep their visibility.
        /// </summary>
        void Show_Fun_But(List<Capability_Keys> Cap_List,Int32 Device_ID)
        {
            ColumnDefinition Col_Def_Temp = new ColumnDefinition();
            String ID_Name = "Fun_But_";

            Fun_But_Area_gris.ColumnDefinitions.Clear();
            Col_Def_Temp = new ColumnDefinition();
            Col_Def_Temp.Width = new GridLength(0);
            Fun_But_Area_gris.ColumnDefinitions.Add(Col_Def_Temp);
            Fun_But_Area_gris.Children.Clear();
             
            for (int Index = 0; Index < Cap_List.Count; Index++)
            {
                try
                {
                    Col_Def_Temp = new ColumnDefinition();
                    Col_Def_Temp.Width = new GridLength(530);
                    Fun_But_Area_gris.ColumnDefinitions.Add(Col_Def_Temp);

                    ID_Name = "Fun_But_" + Index.ToString();
                    Button Temp_button = Create_Fun_But(Cap_List[Index], Index, Device_ID);
                    if (this.FindName(ID_Name) != null)
                    {
                        this.UnregisterName(ID_Name);
                    }
                    this.RegisterName(ID_Name, Temp_button);
                    Fun_But_Area_gris.Children.Add(Temp_button);
                }
                catch (Exception)
                { }
            }
            if(Cap_List.Count>5)
            {
                Fun_Next_but.Visibility = System.Windows.Visibility.Visible;
                Fun_Pre_but.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Builds one function button. Tag holds the capability, and Uid holds the device ID that
        /// FuncBtnClick parses. The general icon set is the default, so a capability with no case
        /// below keeps it and also gets no text. Returns null if anything throws.
        /// </summary>
        Button Create_Fun_But(Capability_Keys Cap, int Index, Int32 Device_ID)
        {
            Button Return_hButton = new Button();
            ImageBrush btn_Default = this.FindResource("GENERAL_iconDefault") as ImageBrush;
            btn_Default.Stretch= System.Windows.Media.Stretch.None;
            ImageBrush btn_MouseOver = this.FindResource("GENERAL_iconHover") as ImageBrush;
            btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
            ImageBrush btn_MouseDown = this.FindResource("GENERAL_iconClick") as ImageBrush;
            btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
            Return_hButton.Height = 80;
            Return_hButton.Width = 432;
            Return_hButton.Tag = Cap;
            Return_hButton.Uid = Device_ID.ToString();
            Return_hButton.Click += new RoutedEventHandler(FuncBtnClick);
            Return_hButton.FontSize = 35;
            Grid.SetColumn(Return_hButton, Index + 1);
            try
            {
                
                Return_hButton.Style = this.FindResource("Pic_But_Style") as System.Windows.Style;
                switch (Cap)
                {
                    case Capability_Keys.Cap_Dashboard:
                        Return_hButton.Content = "Dashboard";
                        btn_Default = this.FindResource("dashboard_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("dashboard_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("dashboard_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_General:
                        Return_hButton.Content = "General";
                        btn_Default = this.FindResource("GENERAL_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("GENERAL_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("GENERAL_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;

                    case Capability_Keys.Cap_HwInfo:
                        Return_hButton.Content = "HW Info";
                        btn_Default = this.FindResource("HW_INFO_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("HW_INFO_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("HW_INFO_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_KeyBoardTool:
                        Return_hButton.Content = "Keyboard Tool";
                        btn_Default = this.FindResource("KEYBOARD TOOL_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("KEYBOARD TOOL_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("KEYBOARD TOOL_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_LCDPanel:
                        Return_hButton.Content = "LCDPanel";
                        btn_Default = this.FindResource("GENERAL_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("GENERAL_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("GENERAL_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_Macro:
                        Return_hButton.Content = "Macro Center";
                        btn_Default = this.FindResource("MACRO_CENTER_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("MACRO_CENTER_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("MACRO_CENTER_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_MouseTool:
                        Return_hButton.Content = "Mouse Tool";
                        btn_Default = this.FindResource("MOUSE TOOL_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("MOUSE TOOL_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("MOUSE TOOL_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_Recovery:
                        Return_hButton.Content = "Recovery";
                        btn_Default = this.FindResource("RECOVERY_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("RECOVERY_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("RECOVERY_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_Sidekick:
                        Return_hButton.Content = "Sidekick";
                        btn_Default = this.FindResource("sidekick_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("sidekick_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("sidekick_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_SsdTool:
                        Return_hButton.Content = "SSD Tool";
                        btn_Default = this.FindResource("SSD_TOOL_01-BN01Default") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("SSD_TOOL_01-BN01Hover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("SSD_TOOL_01-BN01Click") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_Update:
                        Return_hButton.Content = "Update Center";
                        btn_Default = this.FindResource("UPDATE_CENTER_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("UPDATE_CENTER_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("UPDATE_CENTER_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_Performance:
                        Return_hButton.Content = "Performance";
                        btn_Default = this.FindResource("PERFORMANCE_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("PERFORMANCE_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("PERFORMANCE_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_RGB:
                        Return_hButton.Content = "RGB Fusion";
                        btn_Default = this.FindResource("RGB_FUSION_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("RGB_FUSION_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("RGB_FUSION_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case Capability_Keys.Cap_FanControl:
                        Return_hButton.Content = "FAN Control";
                        btn_Default = this.FindResource("FAN_CONTROL_iconDefault") as ImageBrush;
                        btn_Default.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseOver = this.FindResource("FAN_CONTROL_iconHover") as ImageBrush;
                        btn_MouseOver.Stretch = System.Windows.Media.Stretch.None;
                        btn_MouseDown = this.FindResource("FAN_CONTROL_iconClick") as ImageBrush;
                        btn_MouseDown.Stretch = System.Windows.Media.Stretch.None;
                        break;
                }
                Return_hButton.Background = btn_Default;
                Return_hButton.BorderBrush = btn_MouseOver;
                Return_hButton.Foreground = btn_MouseDown;
            }
            catch (Exception)
            {
                Return_hButton = null;
            }
            return Return_hButton;
        }
        /// <summary>
        /// Switches to the clicked capability: the device column is redrawn, then the first device
        /// that serves the capability becomes current and its page opens. Nothing opens when no
        /// device serves the capability.
        /// </summary>
        void FuncBtnClick(object sender, RoutedEventArgs e)
        {
            int id;
            try
            {
                if (Int32.TryParse(((Button)sender).Uid, out id) == true)
                {
                    // Tag holds a Capability_Keys value, set in Create_Fun_But.
                    Capability_Keys Temp_Cap = (Capability_Keys)((Button)sender).Tag;
                    Show_Device_But(Temp_Cap);
                    Page_Nav.Current_Cap = Temp_Cap;
                    if (mDevice_List.Count > 0)
                    {
                        Page_Nav.Current_Device_But = mDevice_List[0].Device_Cap;
                        Device_Click_Fun(Page_Nav.Current_Device_But);
                    }
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("FuncBtnClick", XE.Message);
            }
        }
        /// <summary>
        /// Each wheel event moves the function strip by one 530-px column. Marking the event
        /// handled stops the viewer's own scrolling.
        /// </summary>
        void Fun_scroll_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer Temp_ScrollViewer = (ScrollViewer)sender;
            if (e.Delta < 0)
            {
                Temp_ScrollViewer.ScrollToHorizontalOffset(Temp_ScrollViewer.HorizontalOffset + 530);
            }
            else
            {
                Temp_ScrollViewer.ScrollToHorizontalOffset(Temp_ScrollViewer.HorizontalOffset - 530);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Pages the function strip five columns (5 x 530 = 2650 px) at a time. Sel 0 goes forward
        /// and swaps to the previous arrow once the new offset reaches MaxOffset. Any other value
        /// goes back and swaps to the next arrow once the offset reaches 0. Example: 8 capabilities
        /// give MaxOffset 8 x 530 - 2650 = 1590, so one forward step from 0 already shows the
        /// previous arrow.
        /// </summary>
        void Scroll_Fun_Panel(int Sel)
        {
            int MaxOffset = All_Cap_List.Count * 530 - 2650;
            int NowOffset = 2650;
            if (Sel == 0)
            {
                if ((Fun_scroll.HorizontalOffset + NowOffset) >= MaxOffset)
                {
                    Fun_Next_but.Visibility = System.Windows.Visibility.Collapsed;
                    Fun_Pre_but.Visibility = System.Windows.Visibility.Visible;
                }

                Fun_scroll.ScrollToHorizontalOffset(Fun_scroll.HorizontalOffset + NowOffset);
            }
            else
            {
                if ((Fun_scroll.HorizontalOffset - NowOffset) <= 0)
                {
                    Fun_Next_but.Visibility = System.Windows.Visibility.Visible;
                    Fun_Pre_but.Visibility = System.Windows.Visibility.Collapsed;
                }
                Fun_scroll.ScrollToHorizontalOffset(Fun_scroll.HorizontalOffset - NowOffset);
            }
        }
          /// <summary>
          /// Opens the current device's page for a capability. It records Cap_Page, runs the
          /// first-use check, marks the selected device and function buttons, and then looks up the
          /// library. Cap_RGB goes through Show_RGB_Page. Other capabilities set the culture, pass
          /// the capability and device ID through ucSyncUI_Fun, and show the library's controller.
          /// Nothing opens when no library is found.
          /// </summary>
          void Show_Cap_UI_2(Capability_Keys Cap, Device_Capability_Desp But_Tag)
        {
            try
            {
                Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Cap_Page;
                Check_Page_IS_First();
                // Page_Nav.Current_Device_But must already be set; Device_Click_Fun sets it before
                // calling this method.
                Set_Select_Device_But(Page_Nav.Current_Device_But.Device_Category_ID, Page_Nav.Current_Device_But.Device_ID);
                Set_Select_Fun_But();
                int Lib_Index = Device_Info_Class.Find_Lib_Index(Page_Nav.Current_Cap, But_Tag, Device_List);
                if (Lib_Index != -1)
                {
                    // Patch_UI runs after Check_Page_IS_First, so a notebook page recorded here as
                    // Cap_Page_2 is not first-use checked by this call.
                    Patch_UI(But_Tag.Device_Category_ID, Cap);
                    UI_Ini_Device_Args_Class Temp_args = new UI_Ini_Device_Args_Class();
                    UserControl_Obj_Class Temp_User_Control_Info = Lib_Obj.Lib_List[Lib_Index];
                    Temp_args.FunctionPage = Cap;
                    Temp_args.Device_ID = But_Tag.Device_ID;
                    Temp_args.Ext_Desp = new Dictionary<string, string>();

                    if (Cap == Capability_Keys.Cap_RGB)
                    {
                        // Cap_RGB pages go through Show_RGB_Page, which picks between the shared
                        // sync page and the device's own page.
                        Show_RGB_Page(Device_Info_Class.Get_Device_index(Page_Nav.Current_Cap, But_Tag, mDevice_List));
                        Sync_But.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Temp_User_Control_Info.UI_Controler.UICulture(Lang_Str);
                        Temp_User_Control_Info.ucSyncUI_Fun(Temp_args);
                        Display_Frame.Navigate(Temp_User_Control_Info.UI_Controler);
                        Sync_But.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("FuncBtnClick", XE.Message);
            }
        }
        /// <summary>
        /// Receives a category ID. On a notebook, the Cap_General, Cap_Dashboard and Cap_Recovery
        /// pages hide the device column and record Cap_Page_2. Every other case shows the column.
        /// </summary>
        void Patch_UI(int Device_Category_ID, Capability_Keys Cap)
        {
            try
            {
                if (Device_Category_ID == (int)Category_ID_Enum.NoteBook)
                {
                    if ((Cap == Capability_Keys.Cap_General)||(Cap== Capability_Keys.Cap_Dashboard)||(Cap == Capability_Keys.Cap_Recovery))
                    {
                        Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Cap_Page_2;
                        Menu_Grid.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        Menu_Grid.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    Menu_Grid.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Opens a capability for the device at Device_Index in Device_List, not in mDevice_List. A
        /// synced device whose capability has no bit outside Cap_RGB shows the shared sync page,
        /// and an update capability shows nothing. Anything else opens the library found by
        /// Find_Sel_UserControl. On an exception the frame is emptied.
        /// </summary>
        void Show_Cap_UI(Capability_Keys Cap, int Device_Index)
        {
            try
            {
                Page_Nav.Current_Cap = Cap;
                Set_Select_Fun_But();
                if ((Device_List[Device_Index].isSync == true) && ((Cap | Capability_Keys.Cap_RGB) == Capability_Keys.Cap_RGB))
                {
                    Display_Frame.Navigate(RGB_Sync_Obj.RGB_Sync_Control.UI_Controler);
                }
                else if ((Cap | Capability_Keys.Cap_Update) == Capability_Keys.Cap_Update)
                {
                }
                else
                {
                    UI_Ini_Device_Args_Class Temp_args = new UI_Ini_Device_Args_Class();
                    UserControl_Obj_Class Temp_User_Control_Info = Find_Sel_UserControl(Cap, Device_List[Device_Index].Device_Cap);
                    if (Temp_User_Control_Info != null)
                    {

                        Temp_args.FunctionPage = Cap;
                        Temp_args.Device_ID = Device_List[Device_Index].Device_Cap.Device_ID;
                        Temp_args.Ext_Desp = new Dictionary<string, string>();

                        Temp_User_Control_Info.ucSyncUI_Fun(Temp_args);
                        Display_Frame.Navigate(Temp_User_Control_Info.UI_Controler);
                    }
                }
            }
            catch (Exception XE)
            {
               
                Log_Fun.Save_to_Log("Show_Cap_UI", XE.Message);
                Display_Frame.Content = null;
            }
        }

        /// <summary>
        /// Finds the library for a device and a capability. The device is matched by category and
        /// ID, and the first of its capability entries whose Support_Flag holds every bit of Cap
        /// wins. Example: Support_Flag 0b0110 serves Cap 0b0100 but not 0b1000. Returns null when
        /// nothing matches.
        /// </summary>
        UserControl_Obj_Class Find_Sel_UserControl(Capability_Keys Cap, Device_Capability_Desp Device_Cap_Desp)
        {
            try
            {
                foreach (Device_Info_Class Temp_Device_info in Device_List)
                {
                    if (Temp_Device_info.Device_Cap.Device_Category_ID == Device_Cap_Desp.Device_Category_ID &&
                        Temp_Device_info.Device_Cap.Device_ID == Device_Cap_Desp.Device_ID)
                    {
                        foreach (Device_Cap_info_Class Temp_Cap_info in Temp_Device_info.Caps_List)
                        {
                            if ((Temp_Cap_info.Cap_Desp.Support_Flag & (int)Cap) == (int)Cap)
                            {
                                return Lib_Obj.Lib_List[Temp_Cap_info.UI_Control_Index];
                            }
                        }
                    }
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Find_Sel_UserControl", XE.Message);
            }
            return null;
        }

        /// <summary>
        /// Selects the first capability and its first device. With no capabilities, Current_Cap is
        /// set to 0, which SetUI_To_Current_Device reads as nothing chosen.
        /// </summary>
        void Ini_UI()
        {
            try
            {
                if (All_Cap_List.Count > 0)
                {
                    Page_Nav.Current_Cap = All_Cap_List[0];
                    Show_Device_But(Page_Nav.Current_Cap);
                    if (mDevice_List.Count > 0)
                    {
                        Page_Nav.Current_Device_But = mDevice_List[0].Device_Cap;
                        Device_Click_Fun(Page_Nav.Current_Device_But);
                    }
                }
                else
                {
                    Page_Nav.Current_Cap = 0;
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Restores the view after a rebuild. A disabled menu button 1 means the menu page is
        /// current. In that case the saved capability and device are shown again, or Ini_UI picks
        /// them when none is saved. Otherwise the home card page is shown.
        /// </summary>
        void SetUI_To_Current_Device()
        {
            try
            {
                if (Fun_Menu_But_1.IsEnabled == false)
                {
                    if (Page_Nav.Current_Cap == ((Capability_Keys)0))
                    {
                        Ini_UI();
                    }
                    else
                    {
                        Show_Device_But(Page_Nav.Current_Cap);
                        Device_Click_Fun(Page_Nav.Current_Device_But);
                    }
                }
                else
                {
                    Fun_Menu_But_0.IsEnabled = false;
                    Fun_Menu_But_1.IsEnabled = true;
                    Fun_Menu_But_2.IsEnabled = true;
                    Fun_Menu_But_3.IsEnabled = true;
                    Fun_Menu_But_4.IsEnabled = true;
                    Show_Card_Page();
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Reads the capability stored in the function button at a given index, found by its
        /// registered name.
        /// </summary>
        Capability_Keys Find_Fun_But_Cap(int But_Index)
        {
            // Cap_General is returned when no button with that name exists.
            Capability_Keys Tmep_Cap = Capability_Keys.Cap_General;
            try
            {
                
                string button_name = "Fun_But_" + But_Index.ToString();
                Button Temp_button = (this.FindName(button_name) as Button);
                if (Temp_button != null)
                {
                    Tmep_Cap = (Capability_Keys)Temp_button.Tag;
                }

            }
            catch (Exception)
            {
               
            }
            return Tmep_Cap;
        }
        /// <summary>
        /// Disables the button of the current capability to mark it as selected, and enables the
        /// others. Each button is looked up by its registered name.
        /// </summary>
        void Set_Select_Fun_But()
        {
            for (int Index = 0; Index < All_Cap_List.Count; Index++)
            {
                try
                {
                    string button_name = "Fun_But_" + Index.ToString();
                    Button Temp_button = (this.FindName(button_name) as Button);
                    if (Temp_button != null)
                    {
                        if ((Capability_Keys)Temp_button.Tag == Page_Nav.Current_Cap)
                        {
                            Temp_button.IsEnabled = false;
                        }
                        else
                        {
                            Temp_button.IsEnabled = true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Does the same marking for the device rows. The row whose descriptor matches both
        /// category and ID is disabled, and each row's button is looked up by its registered name.
        /// </summary>
        void Set_Select_Device_But(int Device_Category_ID, int Device_ID)
        {
            for (int Index = 0; Index < mDevice_List.Count; Index++)
            {
                try
                {
                    string button_name = "Device_But_" + Index.ToString();
                    Button Temp_button = (this.FindName(button_name) as Button);
                    if (Temp_button != null)
                    {
                        if (((Device_Capability_Desp)Temp_button.Tag).Device_Category_ID == Device_Category_ID &&
                            ((Device_Capability_Desp)Temp_button.Tag).Device_ID == Device_ID)
                        {
                            Temp_button.IsEnabled = false;
                        }
                        else
                        {
                            Temp_button.IsEnabled = true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds the side menu. 0 shows only the update button, in row 1. 1 shows home, menu,
        /// file drop and update in rows 1 to 4. The settings button is never placed here. Clearing
        /// first detaches the buttons, so adding them again does not fail on an element that
        /// already has a parent.
        /// </summary>
        void Set_Menu(int Sel)
        {
            Menu_But_Grid.Children.Clear();
            switch (Sel)
            {
                case 0:
                    Fun_Menu_But_3.Visibility = System.Windows.Visibility.Visible;
                    Grid.SetRow(Fun_Menu_But_3, 1);
                    Menu_But_Grid.Children.Add(Fun_Menu_But_3);
                    break;
                case 1:

                    Fun_Menu_But_0.Visibility = System.Windows.Visibility.Visible;
                    Grid.SetRow(Fun_Menu_But_0, 1);
                    Menu_But_Grid.Children.Add(Fun_Menu_But_0);

                    Fun_Menu_But_1.Visibility = System.Windows.Visibility.Visible;
                    Grid.SetRow(Fun_Menu_But_1, 2);
                    Menu_But_Grid.Children.Add(Fun_Menu_But_1);

                    Fun_Menu_But_2.Visibility = System.Windows.Visibility.Visible;
                    Grid.SetRow(Fun_Menu_But_2, 3);
                    Menu_But_Grid.Children.Add(Fun_Menu_But_2);

                    Fun_Menu_But_3.Visibility = System.Windows.Visibility.Visible;
                    Grid.SetRow(Fun_Menu_But_3, 4);
                    Menu_But_Grid.Children.Add(Fun_Menu_But_3);
                    break;
            }

        }
        /// <summary>
        /// The button's Uid is its menu number for Menu_Select. A non-numeric Uid is ignored.
        /// </summary>
        void Fun_Menu_But_Click(object sender, RoutedEventArgs e)
        {
            int Uid_Temp = 0;

            if (Int32.TryParse(((Button)sender).Uid, out Uid_Temp))
            {
                Menu_Select(Uid_Temp);
            }
        }
        /// <summary>
        /// Menu numbers: 0 home, 1 menu, 2 file drop, 3 update, 4 settings, and 5 and 6 page the
        /// function strip forward and back. Each page choice disables its own button and enables
        /// the others. Any other number does nothing.
        /// </summary>
        void Menu_Select(int Uid)
        {
            try
            {
                switch (Uid)
                {
                    case 0:             // Home 
                        Update_Page_Flag = false;
                        Fun_Menu_But_0.IsEnabled = false;
                        Fun_Menu_But_1.IsEnabled = true;
                        Fun_Menu_But_2.IsEnabled = true;
                        Fun_Menu_But_3.IsEnabled = true;
                        Fun_Menu_But_4.IsEnabled = true;
                        Show_Card_Page();
                        break;
                    case 1:             // Menu
                        Update_Page_Flag = false;
                        Fun_Menu_But_0.IsEnabled = true;
                        Fun_Menu_But_1.IsEnabled = false;
                        Fun_Menu_But_2.IsEnabled = true;
                        Fun_Menu_But_3.IsEnabled = true;
                        Fun_Menu_But_4.IsEnabled = true;
                        Ini_UI();
                        break;
                    case 2:             // File drop
                        Update_Page_Flag = false;
                        Display_Area_Grid.Visibility = Visibility.Collapsed;
                        FD_Area_Grid.Visibility = Visibility.Visible;
                        Update_Grid.Visibility = Visibility.Collapsed;
                        Fun_Menu_But_0.IsEnabled = true;
                        Fun_Menu_But_1.IsEnabled = true;
                        Fun_Menu_But_2.IsEnabled = false;
                        Fun_Menu_But_3.IsEnabled = true;
                        Fun_Menu_But_4.IsEnabled = true;
                        Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.File_Drop_Page;
                        Check_Page_IS_First();
                        break;
                    case 3:             // Update 
                        Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Update_Page;
                        Check_Page_IS_First();
                        Show_Update();
                        break;
                    case 4:             // Setting
                        Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Setting_Page;
                        Show_Setting_Page();
                        break;
                    case 5:
                        Scroll_Fun_Panel(0);
                        break;
                    case 6:
                        Scroll_Fun_Panel(1);
                        break;
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Menu_Select", XE.Message);
            }
        }
        /// <summary>
        /// Shows the settings page inside the update grid. On the first visit, the setup page is
        /// given up to three libraries, matched by class-name fragment; later visits skip that
        /// step. The setup page is re-initialized with the current language on every call.
        /// </summary>
        void Show_Setting_Page()
        {
            Update_Page_Flag = false;
            Display_Area_Grid.Visibility = Visibility.Collapsed;
            FD_Area_Grid.Visibility = Visibility.Collapsed;
            Update_Grid.Visibility = Visibility.Visible;
            Fun_Menu_But_0.IsEnabled = true;
            Fun_Menu_But_1.IsEnabled = true;
            Fun_Menu_But_2.IsEnabled = true;
            Fun_Menu_But_3.IsEnabled = true;
            Fun_Menu_But_4.IsEnabled = false;
            Update_Frame.Content = null;
            if(Ini_Setting_Page==false)
            {
                Get_Setting_Page_Lib("Update_Center.UpdateCenterControl");
                Get_Setting_Page_Lib("GBT_rgbMotherboard_UC.ucRGB_Motherboard");
                Get_Setting_Page_Lib("ucNotebook.NB_Controler");

                Ini_Setting_Page = true;
            }

            Setup_Obj_Page.Setup_Page_ini(Lang_Obj);
            Update_Frame.Navigate(Setup_Obj_Page);
        }
        /// <summary>
        /// Hands a library to the setup page. It is found by class-name fragment in Lib_List or,
        /// failing that, in the update center object.
        /// </summary>
        bool Get_Setting_Page_Lib(String Lib_Class_name)
        {
            bool Found_Flag = false;
            UserControl_Obj_Class temp_Obj = null;
            try
            {
                // Takes the first library whose class name contains the fragment.
                temp_Obj = Lib_Obj.Lib_List.Find(X => X.Class_Name.IndexOf(Lib_Class_name) != -1);
                // The update center is loaded on its own (Ini_Update_Center_Obj), not into Lib_List.
                if (temp_Obj == null && Update_Center_Obj != null && Update_Center_Obj.Class_Name.IndexOf(Lib_Class_name) != -1)
                {
                    temp_Obj = Update_Center_Obj.Update_Center_Control;
                }
                // Only a library whose controller loaded is passed on, and the return value tells
                // whether one was.
                if (temp_Obj != null && (temp_Obj.UI_Controler != null))
                {
                    temp_Obj.UI_Controler.UICulture(Lang_Str);
                    Setup_Obj_Page.Set_Current_Lib(temp_Obj);
                    Found_Flag = true;
                }
            }
            catch (Exception)
            {
                temp_Obj = null;
            }
            return Found_Flag;

        }
        /// <summary>
        /// Shows the update grid with only the update button in the menu, and starts a web sync.
        /// Update_Page_Flag stays true until another page clears it, and device changes are ignored
        /// until then.
        /// </summary>
        void Show_Update()
        {
            Set_Menu(0);
            Update_Page_Flag = true;
            Display_Area_Grid.Visibility = Visibility.Collapsed;
            FD_Area_Grid.Visibility = Visibility.Collapsed;
            Update_Grid.Visibility = Visibility.Visible;
            Fun_Menu_But_0.IsEnabled = true;
            Fun_Menu_But_1.IsEnabled = true;
            Fun_Menu_But_2.IsEnabled = true;
            Fun_Menu_But_3.IsEnabled = false;
            Fun_Menu_But_4.IsEnabled = true;
            Update_Frame.Content = null;
            Check_WEB_Sync();

        }
        /// <summary>
        /// Builds a new card page from Device_List on every visit and listens for the card the user
        /// picks.
        /// </summary>
        void Show_Card_Page()
        {
            Page_Nav.Current_Page_Nav = Nav_Class.Page_Nav_enum.Card_Page;
            Check_Page_IS_First();
            Display_Area_Grid.Visibility = Visibility.Collapsed;
            FD_Area_Grid.Visibility = Visibility.Collapsed;
            Update_Grid.Visibility = Visibility.Visible;
            Device_Card_Page CP = new Device_Card_Page();
            CP.Card_Event += new GCC_Main_COMM_Fun.Delegate_Fun_Class.Card_Page_Event_delegate(Card_page_Card_Event);
           
            CP.Ini_Card_Page(Device_List);
            Update_Frame.Navigate(CP);
        }
        /// <summary>
        /// A card that asks for updates opens the update page. Any other card marks the menu page
        /// as current by disabling button 1, so SetUI_To_Current_Device shows that device and
        /// capability instead of returning home.
        /// </summary>
        void Card_page_Card_Event(Capability_Keys Query_Cap, Device_Capability_Desp Device_Cap)
        {
            if (Query_Cap == Capability_Keys.Cap_Update)
            {
                Show_Update();
            }
            else
            {   
                Update_Page_Flag = false;
                Fun_Menu_But_0.IsEnabled = true;
                Fun_Menu_But_1.IsEnabled = false;
                Fun_Menu_But_2.IsEnabled = true;
                Fun_Menu_But_3.IsEnabled = true;
                Fun_Menu_But_4.IsEnabled = true;
                Page_Nav.Current_Device_But = Device_Cap;
                Page_Nav.Current_Cap = Query_Cap;
                SetUI_To_Current_Device();
            }
        }
        /// <summary>
        /// Builds the sync switch for row Device_Index. Tag holds the library index and Uid holds
        /// the row. IsChecked binds two-way by default, so a click has already written the new
        /// state into the device's isSync when the Click handler runs.
        /// </summary>
        ToggleButton Create_Device_Sync_Button(int Lib_index, int Device_Index)
        {
            ToggleButton Return_Button = new ToggleButton();
            Return_Button.Uid = Device_Index.ToString();
            Return_Button.Tag = Lib_index;
            Return_Button.Style = this.FindResource("GbtSwitchToggleButtonStyle") as System.Windows.Style; ;
            Return_Button.Margin = new Thickness(100, 140, 0, 0); ;
            Grid.SetColumn(Return_Button, 0);
            Grid.SetRow(Return_Button, Device_Index);
            Return_Button.Click += new RoutedEventHandler(RGB_Sync_Tog_But_Checked);
            System.Windows.Data.Binding isSync_Binding = new System.Windows.Data.Binding("isSync");
            isSync_Binding.Source = mDevice_List[Device_Index];
            Return_Button.SetBinding(ToggleButton.IsCheckedProperty, isSync_Binding);

            string button_name = "RGB_Sync_But_" + Device_Index.ToString();
            if (this.FindName(button_name) != null)
            {
                this.UnregisterName(button_name);
            }
            this.RegisterName(button_name, Return_Button);
            return Return_Button;
        }

        /// <summary>
        /// Runs after the switch has updated isSync. It reapplies all sync flags, refreshes the
        /// sync-all text and reopens the RGB page for the row. Both Uid and Tag must parse as
        /// integers, or nothing happens.
        /// </summary>
        void RGB_Sync_Tog_But_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                ToggleButton SourceButton = (ToggleButton)sender;
                int device_index = -1;
                int lib_index = -1;
                if (Int32.TryParse(SourceButton.Uid, out device_index) && Int32.TryParse(SourceButton.Tag.ToString(), out lib_index))
                {
                    Set_Device_RGB_Sync_By_Flag();
                    Set_Sync_All_But();
                    Show_RGB_Page(device_index);
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("RGB_Sync_Tog_But_Checked", XE.Message);
            }
        }

        /// <summary>
        /// Creates the RGB sync control once. Ini_RGB_Sync_Flag is set to true after the load even
        /// when no controller came back; it turns false only when loading throws. RGB_Sync_Obj may
        /// already be assigned at that point, so a later call skips the load.
        /// </summary>
        void Ini_RGB_Sync_Obj()
        {
            try
            {
                if (RGB_Sync_Obj == null)
                {
                    Delegate FuncPage_Delegate = Get_Delegate_Fun();
                    RGB_Sync_Obj = new RGB_Syn_Object_Class();

                    RGB_Sync_Obj.RGB_Sync_Control.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(RGB_Sync_Obj.RGB_Sync_Control.Class_Name, RGB_Sync_Obj.RGB_Sync_Control.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                    if (RGB_Sync_Obj.RGB_Sync_Control.UI_Controler != null)
                    {
                        RGB_Sync_Obj.RGB_Sync_Control.UI_Controler.UICulture(Lang_Str);
                    }
                    Ini_RGB_Sync_Flag = true;

                }
            }
            catch (Exception XE)
            {
                Ini_RGB_Sync_Flag = false;
                Log_Fun.Save_to_Log("Show_RGB_Sync_Page", XE.Message);
            }
            Log_Fun.Save_to_Log("[MSG 009]", "Ini_RGB_Sync_Obj");
        }
        /// <summary>
        /// Acts only when the chosen row is the current device and the current capability is
        /// Cap_RGB. A synced device shows the shared sync page; an unsynced one shows its own
        /// library page. −1 means no row was chosen.
        /// </summary>
        void Show_RGB_Page(int Sel_Index)
        {
            try
            {
             
                int Find_Index = 0;
                // Creates the sync control on demand when creation never ran or threw.
                if (Ini_RGB_Sync_Flag == false)
                {
                    Ini_RGB_Sync_Obj();
                }
                // Sel_Index is a row of mDevice_List and must match the current device. The -1
                // check comes before any indexing.
                if ((Sel_Index!=-1) 
                    && mDevice_List[Sel_Index].Device_Cap.Device_Category_ID == Page_Nav.Current_Device_But.Device_Category_ID
                    && mDevice_List[Sel_Index].Device_Cap.Device_ID == Page_Nav.Current_Device_But.Device_ID)
                {
                    Find_Index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, mDevice_List[Sel_Index].Device_Cap, Device_List);
                    if (Page_Nav.Current_Cap == Capability_Keys.Cap_RGB)
                    {
                        if (mDevice_List[Sel_Index].isSync == true)
                        {
                            if (RGB_Sync_Obj.RGB_Sync_Control.UI_Controler != null)
                            {
                                Display_Frame.Navigate(RGB_Sync_Obj.RGB_Sync_Control.UI_Controler);
                            }
                        }
                        else
                        {
                            if (Find_Index != -1)
                            {
                                UI_Ini_Device_Args_Class Temp_args = new UI_Ini_Device_Args_Class();
                                Temp_args.FunctionPage = Capability_Keys.Cap_RGB;
                                Temp_args.Device_ID = mDevice_List[Sel_Index].Device_Cap.Device_ID;
                                Temp_args.Ext_Desp = new Dictionary<string, string>();
                                Lib_Obj.Lib_List[Find_Index].UI_Controler.UICulture(Lang_Str);
                                Lib_Obj.Lib_List[Find_Index].ucSyncUI_Fun(Temp_args);
                                Display_Frame.Navigate(Lib_Obj.Lib_List[Find_Index].UI_Controler);
                            }
                        }
                    }
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Show_RGB_Sync_Page", XE.Message);
            }
        }
        /// <summary>
        /// The button offers "SYNC ALL" while any device is unsynced and "SYNC OFF" once all of
        /// them are; an empty list also gives "SYNC OFF". The method also makes the button visible.
        /// </summary>
        void Set_Sync_All_But()
        {
            if(mDevice_List.FindIndex(X=>X.isSync==false)!=-1)
            {
                Sync_But.Content = "SYNC ALL";
            }
            else
            {
                Sync_But.Content = "SYNC OFF";
            }
            if (Sync_But.Visibility != Visibility.Visible)
            {
                Sync_But.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// The button's text is its state. Clicking "SYNC ALL" turns sync on for every device, and
        /// any other text turns it off.
        /// </summary>
        void Sync_But_Click(object sender, RoutedEventArgs e)
        {
            String But_Text_String = ((Button)sender).Content.ToString();
            Boolean Sync_Status = true;
            if (But_Text_String == "SYNC ALL")
            {
                ((Button)sender).Content = "SYNC OFF";
                Sync_Status = true;
            }
            else
            {
                ((Button)sender).Content = "SYNC ALL";
                Sync_Status = false;
            }
            Set_All_Device_RGB_Sync_Status(Sync_Status);
        }
        /// <summary>
        /// Rebuilds Sync_Info from the devices' isSync flags. Stop_RGB_Sync first empties the list
        /// and tells the sync control. Then each synced device that has a Cap_RGB library is added,
        /// and Set_Sync_info_To_Device saves the result and sends it out.
        /// </summary>
        void Set_Device_RGB_Sync_By_Flag()
        {
            Stop_RGB_Sync();

            for (int i = 0; i < mDevice_List.Count; i++)
            {
                Device_Info_Class Temp_info = mDevice_List[i];
                Int32 lib_index;
                // Every border is hidden first, then shown again only for synced devices whose
                // library supports Cap_RGB.
                Set_Sync_Border_Status(i, Visibility.Collapsed);
                if (Temp_info.isSync == true)
                {
                     lib_index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, Temp_info.Device_Cap, Device_List);
                    if (lib_index != -1)
                    {
                        Device_Sync_Info Sync_Item = new Device_Sync_Info();
                        Sync_Item.Device_Category_ID = (Category_ID_Enum)Temp_info.Device_Cap.Device_Category_ID;
                        Sync_Item.Device_ID = Temp_info.Device_Cap.Device_ID;
                        Sync_Item.Support_Flag = Capability_Keys.Cap_RGB;
                        Sync_Item.syncRGB = Lib_Obj.Lib_List[lib_index].ucSyncRGB;

                        Sync_Info.Add(Sync_Item);
                        Set_Sync_Border_Status(i, Visibility.Visible);
                    }
                }
            }
            Set_Sync_info_To_Device();
        }
        /// <summary>
        /// Shows or hides the sync border of a row, found by its registered name. A missing border
        /// is skipped.
        /// </summary>
        void Set_Sync_Border_Status(int Index, Visibility Vis)
        {
            try
            {
                string button_name = "Device_Sync_border_" + Index.ToString();
                Border Temp_Border = (this.FindName(button_name) as Border);
                if (Temp_Border != null)
                {
                    Temp_Border.Visibility = Vis;
                }
            }
            catch (Exception)
            {
            }
        }
        void Set_All_Device_RGB_Sync_Status(bool Status)
        {
            int lib_index;
            if (Status == true)
            {
                Stop_RGB_Sync();
                // Every device is marked synced and its border shown, even without a Cap_RGB
                // library. Only devices that have a library are added to Sync_Info, once each by
                // category and ID.
                for (int i=0;i< mDevice_List.Count;i++)
                {
                    Device_Info_Class Temp_info = mDevice_List[i];
                    Temp_info.isSync = Status;
                    Device_Sync_Info Sync_Item = new Device_Sync_Info();
                    Sync_Item.Device_Category_ID = (Category_ID_Enum)Temp_info.Device_Cap.Device_Category_ID;
                    Sync_Item.Device_ID = Temp_info.Device_Cap.Device_ID;
                    Sync_Item.Support_Flag = Capability_Keys.Cap_RGB;
                    Set_Sync_Border_Status(i, Visibility.Visible);
                    lib_index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, Temp_info.Device_Cap, Device_List);
                    if (lib_index != -1)
                    {
                        Sync_Item.syncRGB = Lib_Obj.Lib_List[lib_index].ucSyncRGB;
                        if(Sync_Info.FindIndex(X=>(X.Device_Category_ID== Sync_Item.Device_Category_ID)&&(X.Device_ID== Sync_Item.Device_ID))==-1)
                        {
                            Sync_Info.Add(Sync_Item);
                        }
                    }
                }
                Set_Sync_info_To_Device();
                // The shared sync page opens only when RGB is the current capability.
                if(Page_Nav.Current_Cap==Capability_Keys.Cap_RGB)
                {
                    Display_Frame.Navigate(RGB_Sync_Obj.RGB_Sync_Control.UI_Controler);
                }
            }
            else
            {
                // Turning sync off clears every flag and the shared list. The first device's own
                // RGB page is then opened, when there is a device.
                foreach (Device_Info_Class Temp_info in mDevice_List)
                {
                    Temp_info.isSync = Status;
                }
                Sync_Info.Clear();
                Set_Sync_info_To_Device();
                lib_index = (mDevice_List.Count == 0) ? -1 : Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, mDevice_List[0].Device_Cap, Device_List);
                if (lib_index != -1)
                {
                    Page_Nav.Current_Device_But = mDevice_List[0].Device_Cap;
                    Page_Nav.Current_Cap = Capability_Keys.Cap_RGB;
                    SetUI_To_Current_Device();
                    Display_Frame.Navigate(Lib_Obj.Lib_List[lib_index].UI_Controler);
                }

            }
        }

        /// <summary>
        /// Empties Sync_Info and hands the empty list to the sync control. The list is cleared
        /// before the control is touched, so it ends up empty even when RGB_Sync_Obj does not exist
        /// yet and the call throws.
        /// </summary>
        void Stop_RGB_Sync()
        {
            try
            {
                Sync_Info.Clear();
                if (RGB_Sync_Obj.RGB_Sync_Control != null)
                    RGB_Sync_Obj.RGB_Sync_Control.ucSyncDevice_Fun(Sync_Info);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Saves the flags of mDevice_List, then sends the same Sync_Info to each device's Cap_RGB
        /// library and to the sync control. A library that serves several devices is called once
        /// per device.
        /// </summary>
        void Set_Sync_info_To_Device()
        {

            try
            {
                Save_Sync_info(mDevice_List);
                foreach (Device_Info_Class temp_info in mDevice_List)
                {
                    int lib_index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, temp_info.Device_Cap, Device_List);
                    if (lib_index != -1)
                    {
                        Lib_Obj.Lib_List[lib_index].ucSyncDevice_Fun(Sync_Info);
                    }
                }

                if (RGB_Sync_Obj.RGB_Sync_Control.UI_Controler != null)
                    RGB_Sync_Obj.RGB_Sync_Control.ucSyncDevice_Fun(Sync_Info);
            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("Set_Sync_info_To_Device", xe.Message);
            }
        }

        /// <summary>
        /// Stores the device list as JSON under the "Sync_info" key. Get_Sync_info reads it back on
        /// the next Create_Device_List.
        /// </summary>
        void Save_Sync_info(List<Device_Info_Class> RGB_Device_List)
        {
            try
            {
                String temp_str = Json_Fun.Get_Json_String(RGB_Device_List, typeof(List<Device_Info_Class>));
                Tool_Fun.Save_To_Key("Sync_info", temp_str);
            }
            catch (Exception x)
            {
                Log_Fun.Save_to_Log("Save_Sync_info Fail", x.Message);
            }
        }
        /// <summary>
        /// Reads the saved list back. A missing, empty or unreadable value gives an empty list,
        /// never null.
        /// </summary>
        List<Device_Info_Class> Get_Sync_info()
        {
            List<Device_Info_Class> Return_List;
            try
            {
                Return_List = Json_Fun.From_Json_String(Tool_Fun.Get_From_Key("Sync_info", ""), typeof(List<Device_Info_Class>)) as List<Device_Info_Class>;
                if(Return_List==null)
                {
                    Return_List = new List<Device_Info_Class>();
                }
            }
            catch (Exception x)
            {
                Return_List = new List<Device_Info_Class>();
                Log_Fun.Save_to_Log("Get_Sync_info Fail", x.Message);
            }
            return Return_List;
        }

        /// <summary>
        /// Loads the update center library once, passing the window handle and the Event_Fun
        /// callback the same way as for other libraries. Ini_Update_Flag is set before the load and
        /// reset only if the load throws. A failure after Update_Center_Obj is assigned leaves that
        /// object in place, so later calls skip the load.
        /// </summary>
        void Ini_Update_Center_Obj()
        {
            try
            {
                if (Update_Center_Obj == null)
                {
                    Ini_Update_Flag = true;
                    Delegate FuncPage_Delegate = Get_Delegate_Fun();
                    Update_Center_Obj = new UpdateCenter_Object_Class();
                    Update_Center_Obj.Update_Center_Control.Ini_User_Control(GCC_Lib_Loader_Class.Load_Lib(Update_Center_Obj.Update_Center_Control.Class_Name, Update_Center_Obj.Update_Center_Control.LIB_Path, ref Lib_Obj.Lib_Dll_List), FuncPage_Delegate, m_HandleSource.Handle);
                    if (Update_Center_Obj.Update_Center_Control.UI_Controler != null)
                    {
                        Update_Center_Obj.Update_Center_Control.UI_Controler.UICulture(Lang_Str);
                    }
                }
            }
            catch (Exception XE)
            {
                Ini_Update_Flag = false;
                Log_Fun.Save_to_Log("Ini_Update_Center_Obj", XE.Message);
            }
            Log_Fun.Save_to_Log("[MSG 009]", "Ini_Update_Center_Obj");
        }
        /// <summary>
        /// Shows the update center with the merged lists in Ext_Desp. Show_Sel goes both to the
        /// page as Device_ID and to Set_Menu, where 0 leaves only the update button and 1 shows the
        /// full menu. Do_Update_Flag is set, so later plug-in events are read as update replies.
        /// </summary>
        void Show_Update_Page(int Show_Sel)
        {
            try
            {

                if (Ini_Update_Flag == false)
                {
                    Ini_Update_Center_Obj();
                }
                Display_Area_Grid.Visibility = Visibility.Collapsed;
                FD_Area_Grid.Visibility = Visibility.Collapsed;
                Update_Grid.Visibility = Visibility.Visible;
                Do_Update_Flag = true;
                UI_Ini_Device_Args_Class Temp_args = new UI_Ini_Device_Args_Class();
                Temp_args.Ext_Desp = Ext_Desp;
                Temp_args.Device_ID = Show_Sel;
                Tool_Fun.Reset_Current_Dir();
                Update_Center_Obj.Update_Center_Control.UI_Controler.SyncUI(Temp_args);
                Update_Frame.Content = null;
                Update_Frame.Navigate(Update_Center_Obj.Update_Center_Control.UI_Controler);
                Set_Menu(Show_Sel);
                Close_Wait_Window();
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("Show_RGB_Sync_Page", XE.Message);
            }
        }


        /// <summary>
        /// Asks every device's Cap_Update library for its updates, one device at a time. After each
        /// query it polls Do_Update_Flag every 100 ms until Event_Fun clears the flag or Timeout
        /// runs out, which is 200 polls, about 20 seconds per device. A library that serves several
        /// devices is queried once per device. The replies are then merged with the web lists in
        /// Get_Update_info_List.
        /// </summary>
        void Get_User_Control_Update_Info(List<UpdateItemInfo> Update_List, List<UpdateItemInfo> Show_Update_List)
        {
            try
            {
                User_Control_Update_List.Clear();
           
                UI_Ini_Device_Args_Class Temp_args = new UI_Ini_Device_Args_Class();
                for (int Index = 0; Index < Device_List.Count; Index++)
                {
                    try
                    {
                        // The flag is raised before ucSyncUI_Fun, so a reply delivered during that
                        // call clears it and the wait below ends at once.
                        Do_Update_Flag = true;
                        Timeout = 200;
                        Int32 Lib_Index = Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_Update, Device_List[Index].Device_Cap, Device_List);
                        if (Lib_Index != -1)
                        {
                            Log_Fun.Save_to_Log("[MSG 008]", "Get_User_Control_Update_Info:Get lib " + Lib_Obj.Lib_List[Lib_Index].Class_Name + " Update info");
                            Temp_args.Device_ID = Device_List[Index].Device_Cap.Device_ID;
                            Temp_args.FunctionPage = Capability_Keys.Cap_Update;
                            Temp_args.Ext_Desp = new Dictionary<string, string>();
                            Temp_args.Ext_Desp.Add("Cap_Update", "Query");
                            Lib_Obj.Lib_List[Lib_Index].ucSyncUI_Fun(Temp_args);
                            while (Do_Update_Flag == true)
                            {
                                Thread.Sleep(100);
                                if (--Timeout <= 0)
                                {
                                    Log_Fun.Save_to_Log("[MSG 008-2]", "Get_User_Control_Update_Info:Get lib " + Lib_Obj.Lib_List[Lib_Index].Class_Name + " Update info Timeout");
                                    break;
                                }
                            }
                            Log_Fun.Save_to_Log("[MSG 008-1]", "Get_User_Control_Update_Info:Get lib " + Lib_Obj.Lib_List[Lib_Index].Class_Name + " Update info OK");
                        }
                    }
                    catch (Exception)
                    {
                        Log_Fun.Save_to_Log("[MSG 008-3]", "Get_User_Control_Update_Info:Get lib ucSyncUI_Fun Fail");
                    }
                }
                Adapter.Invoke(delegate
                {
                    Get_Update_info_List(Update_List, Show_Update_List);
                }, null);

            }
            catch (Exception xe)
            {
                Log_Fun.Save_to_Log("Get_User_Control_Update_Info", xe.Message);
                Close_Wait_Window();
            }
            
        }
        /// <summary>
        /// Merges the web and plug-in update lists and picks the next screen. A null Update_List
        /// sets No_Control_Update, meaning the web gave no list. Plug-in entries are parsed with
        /// Json_Fun, and with JsonConvert if that yields null; entries with a null FileSize are
        /// dropped. The parameters hide the fields of the same names, so a list created here for a
        /// null argument never reaches the fields.
        /// </summary>
        void Get_Update_info_List(List<UpdateItemInfo> Update_List, List<UpdateItemInfo> Show_Update_List)
        {
            Boolean No_Control_Update = false;
            Do_Update_Flag = true;
            if (Update_List == null)
            {
                Update_List = new List<UpdateItemInfo>();
                No_Control_Update = true;
            }
            if (Show_Update_List == null)
            {
                Show_Update_List = new List<UpdateItemInfo>();
            }

            foreach (Device_Capability_Desp User_Control_Device in User_Control_Update_List)
            {
                if (User_Control_Device.Ext_Desp != null)
                {
                    try
                    {
                        List<UpdateItemInfo> tempList = new List<UpdateItemInfo>();
                        string tempstr = User_Control_Device.Ext_Desp["Update_List"];

                        if(tempstr.Length!=0)
                        {   
                            tempList = Json_Fun.From_Json_String(tempstr, typeof(List<UpdateItemInfo>)) as List<UpdateItemInfo>;
                            if(tempList==null)
                            {
                                tempList = JsonConvert.DeserializeObject<List<UpdateItemInfo>>(tempstr);
                            }
                            foreach (UpdateItemInfo Temp_Info in tempList)
                            {
                                if (Temp_Info.FileSize != null)
                                {
                                    Update_List.Add(Temp_Info);
                                }
                            }
                        }

                        tempstr = User_Control_Device.Ext_Desp["Update_List_UpToDate"];
                        if (tempstr.Length != 0)
                        {
                            tempList = Json_Fun.From_Json_String(tempstr, typeof(List<UpdateItemInfo>)) as List<UpdateItemInfo>;
                            if (tempList == null)
                            {
                                tempList = JsonConvert.DeserializeObject<List<UpdateItemInfo>>(tempstr);
                            }
                            foreach (UpdateItemInfo Temp_Info in tempList)
                            {
                                if (Temp_Info.FileSize != null)
                                {
                                    Show_Update_List.Add(Temp_Info);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            // The merged lists are stored under "Update_List" and "Update_List_Gen2" for
            // Show_Update_Page.
            Ext_Desp.Clear();
            Ext_Desp.Add("Update_List", Json_Fun.Get_Json_String(Update_List, typeof(List<UpdateItemInfo>)));
            Ext_Desp.Add("Update_List_Gen2", Json_Fun.Get_Json_String(Show_Update_List, typeof(List<UpdateItemInfo>)));
            Log_Fun.Save_to_Log("[MSG 008-2]", "Get_Update_info_List:Create Update list OK");
            Adapter.Invoke(delegate
            {
                // With both flags true, the update page always opens with the full menu.
                // Otherwise, items together with a web list open the page with only the update
                // button. No items, or items only from plug-ins, instead set both flags back to
                // true, clear Do_Update_Flag and reload every library. Example: a start with "-b"
                // and two web items gives Show_Update_Page(0).
                if (Update_List.Count != 0)
                {

                    if (No_Control_Update)
                    {
                        if (Boot_Update_Flag == false || Force_Update_Flag == false)
                        {
                            Do_Update_Flag = false;
                            Boot_Update_Flag = true;
                            Force_Update_Flag = true;
                            Show_Wait_Window(false);
                            Load_Lib();
                        }
                        else
                        {
                            Show_Update_Page(1);
                        }
                    }
                    else
                    { 
                        if (Boot_Update_Flag == false || Force_Update_Flag == false)
                        {
                            Show_Update_Page(0);
                        }
                        else
                        {
                            Show_Update_Page(1);
                        }
                    }
                }  
                else
                {
                    if (Boot_Update_Flag == false || Force_Update_Flag == false)
                    {
                        Do_Update_Flag = false;
                        Boot_Update_Flag = true;
                        Force_Update_Flag = true;
                        Show_Wait_Window(false);
                        Load_Lib();
                    }
                    else
                    {
                        Show_Update_Page(1);
                    }
                }
            }, null);
        }
        /// <summary>
        /// Shows the first-use box the first time each main page is reached. Each page's enum name
        /// is a settings key that holds 0 until the page has been seen and 1 after. The file drop
        /// and settings pages are never counted. Returns true on that first visit.
        /// </summary>
        bool Check_Page_IS_First()
        {
            bool Is_First = false;

            switch (Page_Nav.Current_Page_Nav)
            {
                case Nav_Class.Page_Nav_enum.Card_Page:
                case Nav_Class.Page_Nav_enum.Cap_Page:
                case Nav_Class.Page_Nav_enum.Update_Page:
                case Nav_Class.Page_Nav_enum.Update_Page_2:
                case Nav_Class.Page_Nav_enum.Cap_Page_2:
                    String Temp_str = Page_Nav.Current_Page_Nav.ToString();
                    if (Tool_Fun.Get_From_Key(Temp_str, 0) == 0)
                    {
                        Is_First = true;
                        Tool_Fun.Save_To_Key(Temp_str, 1);
                        ShowInstructionFirstTimeUseBox();
                    }
                    break;
                default:
                    break;
            }
            return Is_First;
        }
        /// <summary>
        /// Swaps the first-use box for the current page's box. Hiding the first-use box collapses
        /// the message grid, so the test that follows finds the grid not visible and the page's box
        /// is shown.
        /// </summary>
        void ShowInstructionBox()
        {
            Boolean ShowBox = false;
            ShowInstructionFirstTimeUseBox(false);

            ShowBox = (Message_Area_Grid.Visibility != Visibility.Visible) ? true : false;
            ShowInstructionBox(ShowBox);
        }

        /// <summary>
        /// Picks the box for the current page. The file drop and settings pages have no box, so
        /// nothing happens on them.
        /// </summary>
        void ShowInstructionBox(Boolean bShowBox)
        {
            if (Page_Nav == null)
            {
                return;
            }

            switch (Page_Nav.Current_Page_Nav)
            {
                case Nav_Class.Page_Nav_enum.Card_Page:
                    ShowInstructionHomePageBox(bShowBox);
                    break;
                case Nav_Class.Page_Nav_enum.Cap_Page:
                case Nav_Class.Page_Nav_enum.Cap_Page_2:
                    ShowInstructionDevicePageBox(bShowBox, Page_Nav);
                    break;
                case Nav_Class.Page_Nav_enum.Update_Page:           
                case Nav_Class.Page_Nav_enum.Update_Page_2:
                    ShowInstructionUpdateCenterBox(bShowBox, Page_Nav);
                    break;
                default:
                    break;
            }
        }


        #region HomePage
        /// <summary>
        /// Shows or hides the home page box. The box is built on its first show. Hiding removes it,
        /// detaches its close handler and drops the reference, so the next show builds a new box.
        /// </summary>
        void ShowInstructionHomePageBox(Boolean bShowBox)
        {
            if (bShowBox)
            {
                if (Instruction_HomePageBox == null)
                {
                    Instruction_HomePageBox = new InstructionHomePageBox();
                    Instruction_HomePageBox.LanguageReader = Lang_Obj;
                    Instruction_HomePageBox.CloseButtonClick += new RoutedEventHandler(Instruction_HomePageBox_CloseButtonClick);
                }
                Message_Area_Grid.Children.Add(Instruction_HomePageBox);

                if (Message_Area_Grid.Visibility != Visibility.Visible)
                {
                    Message_Area_Grid.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (Message_Area_Grid.Visibility != Visibility.Collapsed)
                {
                    Message_Area_Grid.Visibility = Visibility.Collapsed;

                }
                if (Instruction_HomePageBox != null)
                {
                    Message_Area_Grid.Children.Remove(Instruction_HomePageBox);
                    // Removing the handler with a new delegate instance works because delegates
                    // with the same target and method compare equal.
                    Instruction_HomePageBox.CloseButtonClick -= new RoutedEventHandler(Instruction_HomePageBox_CloseButtonClick);
                    Instruction_HomePageBox = null;
                }
            }
        }

        void Instruction_HomePageBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            ShowInstructionHomePageBox(false);
        }
        #endregion

        #region UpdateCenter
        /// <summary>
        /// Toggles the update center box by the message grid's visibility.
        /// </summary>
        void ShowInstructionUpdateCenterBox()
        {
            Boolean ShowBox = false;
           
            ShowBox = (Message_Area_Grid.Visibility != Visibility.Visible) ? true : false;
            ShowInstructionUpdateCenterBox(ShowBox, Page_Nav);      
        }

        /// <summary>
        /// Follows the same show and hide rules as the home box. The language reader and the
        /// navigation state are refreshed on every show.
        /// </summary>
        void ShowInstructionUpdateCenterBox(Boolean bShowBox, Nav_Class navigationStatus)
        {
            if (bShowBox)
            {
                if (Instruction_UpdateCenterBox == null)
                {
                    Instruction_UpdateCenterBox = new InstructionUpdateCenterBox();                  
                    Instruction_UpdateCenterBox.CloseButtonClick += new RoutedEventHandler(Instruction_UpdateCenterBox_CloseButtonClick);
                }
                Instruction_UpdateCenterBox.LanguageReader = Lang_Obj;
                Instruction_UpdateCenterBox.NavigationStatus = navigationStatus;
                Message_Area_Grid.Children.Add(Instruction_UpdateCenterBox);
               
                if (Message_Area_Grid.Visibility != Visibility.Visible)
                {
                    Message_Area_Grid.Visibility = Visibility.Visible;               
                }
            }
            else
            {
                if (Message_Area_Grid.Visibility != Visibility.Collapsed)
                {              
                    Message_Area_Grid.Visibility = Visibility.Collapsed;
                
                }
                if(Instruction_UpdateCenterBox != null)
                {
                    Message_Area_Grid.Children.Remove(Instruction_UpdateCenterBox);
                    Instruction_UpdateCenterBox.CloseButtonClick -= new RoutedEventHandler(Instruction_UpdateCenterBox_CloseButtonClick);
                    Instruction_UpdateCenterBox = null;
               }
            }
        }

        void Instruction_UpdateCenterBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            ShowInstructionUpdateCenterBox(false, Page_Nav);
        }
        #endregion

        #region DeviceItemPage
        /// <summary>
        /// Toggles the device page box by the message grid's visibility.
        /// </summary>
        void ShowInstructionDevicePageBox()
        {
            Boolean ShowBox = false;

            ShowBox = (Message_Area_Grid.Visibility != Visibility.Visible) ? true : false;
            ShowInstructionDevicePageBox(ShowBox, Page_Nav);
        }

        /// <summary>
        /// Follows the same show and hide rules as the home box. NavigationStatus is set from
        /// Page_Nav, which is also what every caller passes.
        /// </summary>
        void ShowInstructionDevicePageBox(Boolean bShowBox, Nav_Class navigationStatus)
        {
            if (bShowBox)
            {
                if (Instruction_DevicePageBox == null)
                {
                    Instruction_DevicePageBox = new InstructionDevicePageBox();
                    Instruction_DevicePageBox.CloseButtonClick += new RoutedEventHandler(Instruction_DevicePageBox_CloseButtonClick);
                }
                Instruction_DevicePageBox.LanguageReader = Lang_Obj;
                Instruction_DevicePageBox.NavigationStatus = Page_Nav;
                Message_Area_Grid.Children.Add(Instruction_DevicePageBox);

                if (Message_Area_Grid.Visibility != Visibility.Visible)
                {
                    Message_Area_Grid.Visibility = Visibility.Visible;             
                }
            }
            else
            {
                if (Message_Area_Grid.Visibility != Visibility.Collapsed)
                {               
                    Message_Area_Grid.Visibility = Visibility.Collapsed;                 
                }
                if(Instruction_DevicePageBox != null)
                {
                    Message_Area_Grid.Children.Remove(Instruction_DevicePageBox);
                    Instruction_DevicePageBox.CloseButtonClick -= new RoutedEventHandler(Instruction_DevicePageBox_CloseButtonClick);
                    Instruction_DevicePageBox = null;             
                }  
            }
        }

        void Instruction_DevicePageBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            ShowInstructionDevicePageBox(false, Page_Nav);
        }
        #endregion

        #region FirstTimeUse
        /// <summary>
        /// Toggles the first-use box by the message grid's visibility.
        /// </summary>
        void ShowInstructionFirstTimeUseBox()
        {
            Boolean ShowBox = false;

            ShowBox = (Message_Area_Grid.Visibility != Visibility.Visible) ? true : false;
            ShowInstructionFirstTimeUseBox(ShowBox);
        }
        /// <summary>
        /// Follows the same show and hide rules as the home box. The box gets the current language
        /// reader and navigation state each time it is shown.
        /// </summary>
        void ShowInstructionFirstTimeUseBox(Boolean bShowBox)
        {
            if (bShowBox)
            {
                if(Instruction_FirstTimeUseBox == null)
                {
                    Instruction_FirstTimeUseBox = new InstructionFirstTimeUseBox();
                    Instruction_FirstTimeUseBox.CloseButtonClick += new RoutedEventHandler(Instruction_FirstTimeUseBox_CloseButtonClick);
                }
                Instruction_FirstTimeUseBox.LanguageReader = Lang_Obj;
                Instruction_FirstTimeUseBox.NavigationStatus = Page_Nav;
                Message_Area_Grid.Children.Add(Instruction_FirstTimeUseBox);

                if (Message_Area_Grid.Visibility != Visibility.Visible)
                {
                    Message_Area_Grid.Visibility = Visibility.Visible;                  
                }
            }
            else
            {
                if (Message_Area_Grid.Visibility != Visibility.Collapsed)
                {                 
                    Message_Area_Grid.Visibility = Visibility.Collapsed;   
                }
                if (Instruction_FirstTimeUseBox != null)
                {
                    Message_Area_Grid.Children.Remove(Instruction_FirstTimeUseBox);
                    Instruction_FirstTimeUseBox.CloseButtonClick -= new RoutedEventHandler(Instruction_FirstTimeUseBox_CloseButtonClick);
                    Instruction_FirstTimeUseBox = null;  
                }
            }
        }
        void Instruction_FirstTimeUseBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            ShowInstructionFirstTimeUseBox(false);
        }
        #endregion
    }
}
