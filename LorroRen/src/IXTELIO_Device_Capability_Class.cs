using Newtonsoft.Json;
using System.Collections.Generic;

namespace LorroRen
{

    /// <summary>
    /// Device capability
    /// </summary>
    public interface IGBT_Device_Capability_Desp_Interface
    {
        /// <summary>
        /// A bit set of Capability_Keys values, stored as an int.
        /// </summary>
        int Support_Flag { get; set; }      //for capibility bit flag
        int Device_ID { get; set; } // if any , ex: lightlist.json
        /// <summary>
        /// Holds a Category_ID_Enum value as an int.
        /// </summary>
        int Device_Category_ID { get; set; } // if any , ex: lightlist.json
        string Device_Desp_Name { get; set; }   // if any , ex: lightlist.json
        Dictionary<string, string> Ext_Desp { get; set; } //extend json for each device, formate as json
    }

    /// <summary>
    /// Device UI ini args, 
    /// </summary>
    public interface IUI_Ini_Device_Args_Interface
    {
        /// <summary>for device support function</summary>
        Capability_Keys FunctionPage { get; set; }      //for capibility bit flag
        int Device_ID { get; set; }
        Dictionary<string, string> Ext_Desp { get; set; } //extend json for each device, formate as json
    }

}
