using System.Collections.Generic;

namespace LorroRen
{
    public delegate void IXTELIO_Capability_Event_delegate(List<Device_Capability_Desp> ltEventargs);

    public enum Category_ID_Enum
    {
        /// <summary>
        /// Unknown is -1 so that MB starts at 0; the numeric values are fixed by member order, so
        /// new members must be appended at the end.
        /// </summary>
        Unknown = -1,            //未知裝置中
        MB , // 0 - main board (CPU socket type)
        VgaCard,// 1 - display adapters
        Ram,// 2 - computer memory
        CpuCooler,// 3 - radiator
        Case,// 4 - computer case
        Keyboard,// 5 - keyboard
        Mouse,// 6 - mice and other pointing devices
        Headphone,// 7 - headphones
        LedPad,// 8 - led pad
        FanBox,// 9 - fan box
        VGA_Bridge, // 10 - Display , not use now 
        Monitor,// 11 - video monitors
        MDot2SSD,// 12 - ssd card
        PCIeSSD,// 13 - ssd 
        UsbDongle,// 14 - external USB Dongle
        GamingBox,// 15 - game box set
        VgaCard2Fan,// 16 - VgaCard with 2 fan
        WaterCoolingFan,// 17 - WC fan
        NoteBook,//18 - Notebook
        AllinOne,//19 - All in one -- no use
        PSU,//20 - Power supply , no suse
        Storage,//21 - storage , no use      seems similar as MDot2SSD ,PCIeSSD , except of direct attach
        AIO_Cooler,//22
        Fan_Hub,//23
        Speaker,//24
        Soundcard,//25
        SSD,//26
        SSD_LASER_STAND,//27
        LIB_Update,//28
        Motion_Mechine,//29
        RGBFusion2_0,//30
        Liginting_Extender,//31
        RGB_LED,//32
        BDR,//33 - motherboard driver and BIOS updates
        None,//34 - shown as a GCC component in the update list
        GBT_Center,//35
        GCC = -1,// the library update entry; a member appended after this one needs an explicit value
    };

    /// <summary>
    /// Device capability key
    /// </summary>
    public enum Capability_Keys
    {
        /// <summary>
        /// Zero sets no bit, so it cannot be tested with a bitwise AND; it works only as a request
        /// for all supported capabilities.
        /// </summary>
        Get_All_Support = 0x0000_0000,      //for capibility bit flag
        Cap_General     = 0x0000_0001,      //for capibility bit flag
        Cap_Dashboard   = 0x0000_0002,      //for capibility bit flag
        Cap_Performance = 0x0000_0004,      //for capibility bit flag
        Cap_FanControl  = 0x0000_0008,      //for capibility bit flag

        //below not in capability definition, for ui
        Cap_RGB         = 0x0000_0010,
        Cap_Recovery    = 0x0000_0020,      //for KBM or other tool ext system capibility bit flag
        Cap_Update      = 0x0000_0040,
        Cap_Macro       = 0x0000_0080,
        Cap_MouseTool   = 0x0000_0100,      //for USB mouse 
        Cap_KeyBoardTool= 0x0000_0200,      //for USB keyboard
        Cap_Sidekick    = 0x0000_0400,      //sidekick page       
        Cap_SsdTool     = 0x0000_0800,      //SSD page
        Cap_HwInfo      = 0x0000_1000,      //Hw Info
        Cap_LCDPanel    = 0x0000_2000,
        Cap_DPSU        = 0x0000_4000,     //for Digital PSU Page
        Cap_AmbientLED  = 0x0000_8000
    };

    /// <summary>Ui parameters id, used by ui args class</summary>
    public enum UI_Ids
    {
        /// <summary>
        /// Values are implicit, 0 to 3, so inserting a member shifts the numbers stored in UI_ID.
        /// </summary>
        UI_Get = 0,
        UI_Set,
        Lib_Get,
        Lib_Set,     
    }

    /// <summary>
    /// Device capability fun interface
    /// </summary>
    public interface IGBT_Device_Interface
    {
        event IXTELIO_Capability_Event_delegate Device_Event;
        bool Get_Device_Capility(Capability_Keys Cap_key, string Get_Cap_args_json_string);
        bool Execute_Capility_Fun(Capability_Keys Cap_key, string Set_Cap_args_json_string);
    }
}
