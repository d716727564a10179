/*
 * Plain data records passed between the host, device libraries and UI controls: update-list
 * entries (UpdateItemInfo nesting DetailInformation and StatusInfo), device capability and sync
 * descriptions, UI arguments and WMI payloads. The enum properties of the update records carry
 * StringEnumConverter, so Newtonsoft writes and reads them as member names rather than numbers.
 * Each device and WMI class implements an interface with the same members, so callers can hold
 * them through that interface.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace LorroRen
{
    public class StatusInfo
    {
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SetupStatus StatusMsg { get; set; }

        public int ProgressValue { get; set; } 
    }

    public class DetailInformation
    {
        public string Version { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UpdateType Category { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Category_ID_Enum ProductType { get; set; }

        public string ReleasedDate { get; set; }

        public string FileSize { get; set; }

        public string Descriptions { get; set; }
    }

    public class UpdateItemInfo
    {
        public bool isSelected { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UpdateType ItemType { get; set; }

        /// <summary>
        /// Category_ID_Enum gives Unknown and GCC the same value -1, so the converter writes one
        /// name for both and both read back as the same value.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Category_ID_Enum Product { get; set; }

        public string Version { get; set; }

        public string NewVersion { get; set; }

        public DetailInformation ItemDescription { get; set; }

        public string FileSize { get; set; }

        public bool RequireRestart { get; set; }

        public StatusInfo Status { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UpdateGroup GroupName { get; set; }
        public string Link { get; set; }
    }


    public class Device_Capability_Desp : IGBT_Device_Capability_Desp_Interface
    {
        /// <summary>
        /// Holds Capability_Keys bits as a plain int, e.g. Cap_General | Cap_FanControl = 0x1 | 0x8
        /// = 9; zero equals Get_All_Support.
        /// </summary>
        public int Support_Flag { get; set; }      //for capibility bit flag
        public int Device_ID { get; set; } // if any , ex: lightlist.json
        /// <summary>
        /// Stored as int here but as Category_ID_Enum in Device_Sync_Info; casting 5, for example,
        /// gives Keyboard.
        /// </summary>
        public int Device_Category_ID { get; set; } // if any , ex: lightlist.json
        public string Device_Desp_Name { get; set; }   // if any , ex: lightlist.json
        public Dictionary<string, string> Ext_Desp { get; set; } //extend json for each device, formate as json
    }

    public class Device_Sync_Info : IGBT_Device_Sync_Interface
    {
        /// <summary>
        /// Callback that receives a colour packed into one uint; it is null until assigned, so
        /// check it before invoking.
        /// </summary>
        public SyncRGB syncRGB { get; set; }
        public Capability_Keys Support_Flag { get; set; }
        public int Device_ID { get; set; }
        public Category_ID_Enum Device_Category_ID { get; set; }
    }


    public class UI_Args_Class : IUI_Args_Class
    {
        public int UI_ID { get; set; }
        public Dictionary<string, string> Ext_Args { get; set; }
        /// <summary>
        /// Creates Ext_Args empty so callers can add keys at once; Ext_Desp in the other classes
        /// has no initializer and stays null until set.
        /// </summary>
        public UI_Args_Class()
        {
            Ext_Args = new Dictionary<string, string>();
        }
    }

    public class UI_Ini_Device_Args_Class : IUI_Ini_Device_Args_Interface
    {
        /// <summary>
        /// for device support function
        /// </summary>
        public Capability_Keys FunctionPage { get; set; }      //for capibility bit flag
        public int Device_ID { get; set; }
        public Dictionary<string, string> Ext_Desp { get; set; } //extend json for each device, formate as json
    }


    public class NB_WMI_Notify_Data : IGBT_NB_WMI_Notify_Data_Interface
    {
        public string WMI_Type_Name { get; set; }
        /// <summary>
        /// Unsigned here, while NB_WMI_Method_Data.WMI_Data is a signed int.
        /// </summary>
        public uint WMI_Data { get; set; }
    }

    public class NB_WMI_Method_Data : IGBT_NB_WMI_Method_Data_Interface
    {
        public int WMI_Number { get; set; }
        public int WMI_Data { get; set; }
        public string WMI_String { get; set; }
        public Dictionary<string, int> WMI_Dictionary { get; set; }
    }
}
