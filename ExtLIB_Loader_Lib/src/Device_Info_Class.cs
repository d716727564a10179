/*
 * Keeps a list of devices built from the capability reports that plug-in libraries send, keyed by
 * the pair of category ID and device ID. Add_Device either creates a Device_Info_Class for a new
 * pair or adds to an existing one. Each device then holds one capability record per report, plus a
 * merged Support_Flag that is the bitwise OR of all of them. The static lookups answer questions
 * against that list: which library index serves a capability for a device, which devices offer a
 * capability, the union of capabilities, and a device's isSync flag. Most methods catch exceptions
 * and return an empty, false or -1 result instead of throwing.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ExtLIB_Loader_Lib
{
   /// <summary>
   /// One capability report for a device. Cap_Desp is the descriptor passed to Add_Device, and
   /// UI_Control_Index is the Lib_Index given with it, which Find_Lib_Index hands back.
   /// </summary>
   public class Device_Cap_info_Class
    {
        public Device_Capability_Desp Cap_Desp = new Device_Capability_Desp();
        public int UI_Control_Index = 0;
    }
    /// <summary>
    /// One device, identified by the category and device ID in Device_Cap; changes to isSync are
    /// announced through INotifyPropertyChanged.
    /// </summary>
    public class Device_Info_Class: INotifyPropertyChanged
    {

        /// <summary>
        /// Holds the identity and the merged Support_Flag. Device_Desp_Name here comes from the
        /// category enum, not from any report.
        /// </summary>
        public Device_Capability_Desp Device_Cap = new Device_Capability_Desp();
        /// <summary>
        /// Gets one entry per Add_Device call for this device, in call order. Find_Lib_Index scans
        /// it front to back, so the earliest report that covers a capability wins.
        /// </summary>
        public List<Device_Cap_info_Class> Caps_List = new List<Device_Cap_info_Class>();
        private bool misSync = false;
        public event PropertyChangedEventHandler PropertyChanged;
        public bool isSync
        {
            get
            {
                return misSync;
            }
            // Raises PropertyChanged on every set, even when the value does not change.
            set
            {
                misSync = value;
                OnPropertyChanged("isSync");
            }
        }

        private void OnPropertyChanged(string info)
        {

            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot lead to invoking null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(info));
        }
        /// <summary>
        /// Merges one capability report into Device_List by category and device ID. The list is
        /// changed in place and never reassigned. A new device takes its isSync from the matching
        /// entry in Reg_sync_Info, or from a stored default when there is none. A known device only
        /// gains a record and more flag bits.
        /// </summary>
        public static void Add_Device(ref List<Device_Info_Class> Device_List, Device_Capability_Desp Temp_Cap, int Lib_Index, List<Device_Info_Class> Reg_sync_Info)
        {
            int index = -1;

            try
            {

                index = Device_List.FindIndex(X => X.Device_Cap.Device_Category_ID == Temp_Cap.Device_Category_ID && X.Device_Cap.Device_ID == Temp_Cap.Device_ID);
                if (index == -1)
                {
                    Device_Info_Class Current_Device = new Device_Info_Class();
                    Current_Device.Device_Cap.Device_Category_ID = Temp_Cap.Device_Category_ID;
                    Current_Device.Device_Cap.Device_ID = Temp_Cap.Device_ID;
                    // Casting the category number to Category_ID_Enum gives the member name; a
                    // number that has no member prints as the number itself.
                    Current_Device.Device_Cap.Device_Desp_Name = ((Category_ID_Enum)(Temp_Cap.Device_Category_ID)).ToString();
                    Current_Device.Device_Cap.Support_Flag = Temp_Cap.Support_Flag;
                    Device_Cap_info_Class Temp_Cap_Info = new Device_Cap_info_Class();
                    Temp_Cap_Info.Cap_Desp = Temp_Cap;
                    Temp_Cap_Info.UI_Control_Index = Lib_Index;
                    Current_Device.Caps_List.Add(Temp_Cap_Info);
                    
                    // A device found in Reg_sync_Info by the same two IDs keeps its saved isSync.
                    // Otherwise the value comes from the setting read through Tool_Fun and
                    // converted to bool.
                    int Saved_Index = Reg_sync_Info.FindIndex(X => X.Device_Cap.Device_Category_ID == Temp_Cap.Device_Category_ID && X.Device_Cap.Device_ID == Temp_Cap.Device_ID);
                    if (Saved_Index!=-1) {
                        // No handler can be attached to Current_Device yet, so this set notifies
                        // no one.
                        Current_Device.isSync = Reg_sync_Info[Saved_Index].isSync;

                    }
                    else
                    {
                      Current_Device.isSync = Convert.ToBoolean(Tool_Fun.Get_From_Key("SettingPre3", 1));
                    }
                    // The device is added to the list only after it is fully built, so a failure
                    // above leaves the list unchanged in this branch.
                    Device_List.Add(Current_Device);
                }
                else
                {




                    Device_Cap_info_Class Temp_Cap_Info = new Device_Cap_info_Class();
                    Temp_Cap_Info.Cap_Desp = Temp_Cap;
                    Temp_Cap_Info.UI_Control_Index = Lib_Index;

                    Device_List[index].Caps_List.Add(Temp_Cap_Info);

                    // Example: a merged flag of 0b0101 and a new report with 0b0011 give 0b0111,
                    // so lookups on the merged flag see capabilities from every report.
                    Device_List[index].Device_Cap.Support_Flag = Device_List[index].Device_Cap.Support_Flag | Temp_Cap_Info.Cap_Desp.Support_Flag;


                }
               
            }
            catch (Exception ex)
            {
                // A failure is only logged. In this branch the record may already have been added
                // before the flag merge, and nothing is rolled back.
                Log_Fun.Save_to_Log("Device_Fun", ex.Message);

            }


        }
        /// <summary>
        /// Returns the UI_Control_Index of the first record for the matching device whose own flag
        /// holds every bit of Query_Cap. Returns -1 when the device is missing, no record matches,
        /// or an error occurs. A Query_Cap of zero matches the first record.
        /// </summary>
        public static int Find_Lib_Index(Capability_Keys Query_Cap, Device_Capability_Desp Query_CapDesp, List<Device_Info_Class> Device_List)
        {
            int index = -1;
            try
            {
                index = Device_List.FindIndex(X => X.Device_Cap.Device_Category_ID == Query_CapDesp.Device_Category_ID && X.Device_Cap.Device_ID == Query_CapDesp.Device_ID);
                if (index != -1)
                {

                    Device_Info_Class Temp_Info = Device_List[index];
                    // Reset so that a device that is found but has no matching record returns -1,
                    // not its list position.
                    index = -1;
                    foreach (Device_Cap_info_Class One in Temp_Info.Caps_List)
                    {
                        if ((One.Cap_Desp.Support_Flag & (int)Query_Cap) == (int)Query_Cap)
                            return One.UI_Control_Index;
                    }
                }
            }

            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Find_Device_Index", ex.Message);
            }
            return index;
        }
        /// <summary>
        /// Returns the union of capabilities across all devices, without duplicates and in
        /// first-seen order. Cap_Update is always left out. On error, returns whatever was gathered
        /// so far.
        /// </summary>
        public static List<Capability_Keys> Get_All_Cap(ref List<Device_Info_Class> Device_List)
        {
            List<Capability_Keys> Temp_List = new List<Capability_Keys>();
            try
            {
                foreach (Device_Info_Class Temp_Device_Cap in Device_List)
                {
                    // Reads the merged flag, so a capability counts once per device however many
                    // reports carry it.
                    foreach (var Temp_Keys in Get_Device_Cap_List(Temp_Device_Cap.Device_Cap))
                    {
                        if (Temp_Keys == Capability_Keys.Cap_Update)
                            continue;
                        if (Temp_List.FindIndex(X => X == Temp_Keys) == -1)
                            Temp_List.Add(Temp_Keys);
                    }
                }
            }
            catch (Exception ex)
            {

                Log_Fun.Save_to_Log("Create_Device_List", ex.Message);
            }
            return Temp_List;
        }
        /// <summary>
        /// Turns a flag word into the known capability keys it contains, in the fixed order tested
        /// below, which is also the order Get_All_Cap sees. Bits that match none of these keys are
        /// dropped. Each test needs all bits of a key, so a key made of several bits appears only
        /// when all of them are set.
        /// </summary>
        public static List<Capability_Keys> Get_Device_Cap_List(Device_Capability_Desp Caps)
        {
            List<Capability_Keys> Temp_Device_Caps = new List<Capability_Keys>();
            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_General) == (int)Capability_Keys.Cap_General)
                Temp_Device_Caps.Add(Capability_Keys.Cap_General);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Dashboard) == (int)Capability_Keys.Cap_Dashboard)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Dashboard);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_FanControl) == (int)Capability_Keys.Cap_FanControl)
                Temp_Device_Caps.Add(Capability_Keys.Cap_FanControl);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Performance) == (int)Capability_Keys.Cap_Performance)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Performance);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_RGB) == (int)Capability_Keys.Cap_RGB)
                Temp_Device_Caps.Add(Capability_Keys.Cap_RGB);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Recovery) == (int)Capability_Keys.Cap_Recovery)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Recovery);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_HwInfo) == (int)Capability_Keys.Cap_HwInfo)
                Temp_Device_Caps.Add(Capability_Keys.Cap_HwInfo);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Macro) == (int)Capability_Keys.Cap_Macro)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Macro);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_KeyBoardTool) == (int)Capability_Keys.Cap_KeyBoardTool)
                Temp_Device_Caps.Add(Capability_Keys.Cap_KeyBoardTool);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_LCDPanel) == (int)Capability_Keys.Cap_LCDPanel)
                Temp_Device_Caps.Add(Capability_Keys.Cap_LCDPanel);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_MouseTool) == (int)Capability_Keys.Cap_MouseTool)
                Temp_Device_Caps.Add(Capability_Keys.Cap_MouseTool);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Sidekick) == (int)Capability_Keys.Cap_Sidekick)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Sidekick);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_SsdTool) == (int)Capability_Keys.Cap_SsdTool)
                Temp_Device_Caps.Add(Capability_Keys.Cap_SsdTool);

            if ((Caps.Support_Flag & (int)Capability_Keys.Cap_Update) == (int)Capability_Keys.Cap_Update)
                Temp_Device_Caps.Add(Capability_Keys.Cap_Update);

            return Temp_Device_Caps;
        }
        /// <summary>
        /// Returns a new list of the devices whose merged flag holds every bit of Cap. The entries
        /// are the same objects as in Device_List. An error gives an empty list.
        /// </summary>
        public static List<Device_Info_Class> Get_Device_List_From_Cap(Capability_Keys Cap, ref List<Device_Info_Class> Device_List)
        {
            List<Device_Info_Class> temp_list = new List<Device_Info_Class>();
            try
            {
                temp_list = Device_List.FindAll(X => ((X.Device_Cap.Support_Flag & (int)Cap) == (int)Cap));
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Get_Device_List_From_Cap", ex.Message);
            }
            return temp_list;
        }
        /// <summary>
        /// Returns the isSync of the device with the same category and device ID, or false when
        /// none matches or the search throws.
        /// </summary>
        public static bool Get_Device_is_Sync(Capability_Keys Query_Cap, Device_Capability_Desp Query_CapDesp, List<Device_Info_Class> Device_List)
        {
            bool Sync = false;
            try
            {

                int index = Device_List.FindIndex(X => X.Device_Cap.Device_Category_ID == Query_CapDesp.Device_Category_ID && X.Device_Cap.Device_ID == Query_CapDesp.Device_ID);
                if (index != -1)
                {
                    Sync =Device_List[index].isSync;
                }
            }
            catch (Exception)
            {

            }
            return Sync;


        }
        /// <summary>
        /// Gives the device's position in Device_List by category and device ID, or -1 when it is
        /// absent or the search throws.
        /// </summary>
        public static int Get_Device_index(Capability_Keys Query_Cap, Device_Capability_Desp Query_CapDesp, List<Device_Info_Class> Device_List)
        {
            int index = -1;
            try
            {
                index = Device_List.FindIndex(X => X.Device_Cap.Device_Category_ID == Query_CapDesp.Device_Category_ID && X.Device_Cap.Device_ID == Query_CapDesp.Device_ID);


            }
            catch (Exception)
            {
                index = -1;
            }
            return index;


        }
        /// <summary>
        /// Maps a capability key to its display label. Any value not listed, including a
        /// combination of flags, falls back to the enum's own ToString.
        /// </summary>
        public static string Get_Cap_Desp(Capability_Keys Query_Cap)
        {
            string Desp = "";
            try
            {
                switch (Query_Cap)
                {
                    case Capability_Keys.Cap_Dashboard:
                        Desp = "Dashboard";
                        break;
                    case Capability_Keys.Cap_General:
                        Desp = "General";
                        break;
                    case Capability_Keys.Cap_HwInfo:
                        Desp = "HW Info";
                        break;
                    case Capability_Keys.Cap_KeyBoardTool:
                        Desp = "Keyboard Tool";
                        break;
                    case Capability_Keys.Cap_LCDPanel:
                        Desp = "LCDPanel";
                        break;
                    case Capability_Keys.Cap_Macro:
                        Desp = "Macro Center";
                        break;
                    case Capability_Keys.Cap_MouseTool:
                        Desp = "Mouse Tool";
                        break;
                    case Capability_Keys.Cap_Recovery:
                        Desp = "Recovery";
                        break;
                    case Capability_Keys.Cap_Sidekick:
                        Desp = "Sidekick";
                        break;
                    case Capability_Keys.Cap_SsdTool:
                        Desp = "SSD Tool";
                        break;
                    case Capability_Keys.Cap_Update:
                        Desp = "Update Center";
                        break;
                    case Capability_Keys.Cap_Performance:
                        Desp = "Performance";
                        break;
                    case Capability_Keys.Cap_RGB:
                        Desp = "RGB Fusion";
                        break;
                    case Capability_Keys.Cap_FanControl:
                        Desp = "FAN Control";
                        break;
                    default:
                        Desp = Query_Cap.ToString();
                        break;

                }
            }
            catch (Exception )
            {

            }
            return Desp;
        }
    }
}
