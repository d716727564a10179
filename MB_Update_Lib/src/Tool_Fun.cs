/*
 * Declares Win32 INI-file read and write functions, two structs that hold native pointers, and
 * integer enums whose members get fixed positions. The structs use the default sequential layout
 * for C# structs. Their IntPtr fields are 4 or 8 bytes depending on whether the process is 32-bit
 * or 64-bit.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MB_Update_Lib
{
    public class Tool_Fun
    {
        /// <summary>
        /// CharSet.Auto binds the Unicode entry point on current Windows. Returns the number of
        /// characters copied into retVal, not counting the terminating null. If the key is absent,
        /// def is copied instead.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);

        /// <summary>
        /// Returns def when the key is absent.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(String section, string key, int def, string filePath);

        /// <summary>
        /// Per Win32, a null key deletes the whole section and a null val deletes the key.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto)]
        public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

    }

    public struct PCI_Device
    {
        public int DevID;
        public int SubID;
        public int RevID;
        public IntPtr Source_ID;
        public IntPtr PCI_ver;
        public IntPtr Next;
        public IntPtr Perv;
    }

    public struct BDRStruct
    {
        public IntPtr BiosPartNumber;
        public IntPtr BiosVersion;
        public IntPtr ProjectID;
        public IntPtr ModelName;
    }

    public enum DriverDesp_Index_enum
    {
        Num = 0,
        Driver_Desp,
        Driver_Tip,
    }

    public enum IDtoDriver_Index_enum
    {
        Num = 0,
        ID_num,
        Driver_Num,
        Win1164,
        WinME,
        Win2K,
        WinXP,
        WinNT,
        XP64,
        Vista,
        Vista64,
        W7,
        W764,
        W8,
        W864,
        W10,
        W1064,

    }

    public enum PCITable_Index_enum
    {
        szPCIInfo = 0,
        VendorDeviceID,
        ispeccase,
        SubSystemID,
        Item,
        Num,
    }

    /// <summary>
    /// Values count up from zero with no gaps, so Win1164 is 8. Inserting or reordering members
    /// shifts every later value.
    /// </summary>
    public enum DriverTable_Index_num
    {
        Num = 0,
        Item,
        Driver_Desp_Num,
        Driver_Path,
        Driver_Exe_File,
        Driver_Ver,
        Driver_Option,
        Driver_Run_Flag,

        Win1164,
        WinME,
        Win2K,
        WinXP,
        WinNT,
        Current_Ver,
        XP64,
        Visat,
        Vista64,
        W7,
        W764,
        W8,
        W864,
        W10,
        W1064,
    }

    /// <summary>
    /// Values are explicit, so reordering members leaves their numbers unchanged.
    /// </summary>
    public enum DriverVer_Index_enum
    {
        Check_Unknow = -1,
        Check_PCI_Device = 0,
        Check_INF = 1,
        Check_IAA = 2,
        Check_Enable_S3_USB_Path = 3,
        Check_Intel_VGA_Driver = 4,
        Check_GEST = 5,
        Check_UltraTPM = 6,
        Check_Easysaver = 7,        
        Check_DES2 = 9,
        Check_Smart6 = 10,        
        Check_XHD = 11,
        Check_REG_Key = 99
    }

}
