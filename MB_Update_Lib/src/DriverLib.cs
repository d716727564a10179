/*
 * Declares BDR_Fun, an ANSI, stdcall import from IXTELIO_MB_Lib.dll that takes a selector, a
 * pointer and a byte size and returns a pointer. Also declares PCI_Device_Info, a managed copy of
 * one PCI_Device record.
 */
using System;
using System.Runtime.InteropServices;

namespace MB_Update_Lib
{
    public class Driver_Lib
    {
        [DllImport("IXTELIO_MB_Lib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        public static extern System.IntPtr BDR_Fun([MarshalAs(UnmanagedType.I4)] int FunSel, [MarshalAs(UnmanagedType.SysInt)] System.IntPtr Fun_str, [MarshalAs(UnmanagedType.I4)] int Byte_Size);
    }

    public class PCI_Device_Info
    {
        public int DevID;
        public int SubID;
        public int RevID;

        public string Source_ID;
        public string PCI_ver;

        /// <summary>
        /// Copies the three IDs and turns both string pointers into strings; a zero pointer gives
        /// null.
        /// </summary>
        public PCI_Device_Info(PCI_Device Temp_info)
        {

            DevID = Temp_info.DevID;
            SubID = Temp_info.SubID;
            RevID = Temp_info.RevID;
            Source_ID = Marshal.PtrToStringAnsi(Temp_info.Source_ID);
            PCI_ver = Marshal.PtrToStringAnsi(Temp_info.PCI_ver);
        }
    };
}
