/*
 * Wraps a native HID library: the extern methods bind its exported functions with the cdecl
 * convention, and GetDeviceList builds a managed array of device entries from them. GetDeviceList
 * first asks the library for a device count, then lets the search fill an unmanaged buffer, then
 * copies each filled entry into a GVDEV_INFO. The hidDevice handles in those entries are what the
 * read, write, send and receive calls take as their first argument.
 */
using System;
using System.Runtime.InteropServices;

namespace GvLoader
{
    public class InvkGvHidDriver
    {
        /// <summary>
        /// A relative path with a subfolder; the library is loaded when the first extern method is
        /// called.
        /// </summary>
        const string ModuleName = "Gv\\HidDriver.dll";

        [DllImport(ModuleName, EntryPoint = "GvHidCount", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCount(GVHID_INFO HidInfo);

        [DllImport(ModuleName, EntryPoint = "GvHidSearch", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Search(GVHID_INFO HidInfo, IntPtr DevInfos, ref int nSize);

        [DllImport(ModuleName, EntryPoint = "GvHidWriteByte", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int WriteByte(IntPtr hDevice, byte[] Buffer, Int32 nLength, Int32 nAddress);

        /// <summary>
        /// isMCU is marshaled as a 4-byte Win32 BOOL and is false when callers omit it. nLength is
        /// passed by reference so the native side can update it.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "GvHidReadByte", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ReadByte(IntPtr hDevice, byte[] Buffer, ref Int32 nLength, Int32 nAddress, [MarshalAs(UnmanagedType.Bool)]Boolean isMCU = false);

        [DllImport(ModuleName, EntryPoint = "GvHidWrite4KByte", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Write4KByte(IntPtr hDevice, byte[] Buffer, Int32 nAddress);

        [DllImport(ModuleName, EntryPoint = "GvHidSendCommand", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SendCommand(IntPtr hDevice, byte[] Buffer, Int32 nLength);

        [DllImport(ModuleName, EntryPoint = "GvHidRecvData", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RecvData(IntPtr hDevice, byte[] Buffer, Int32 nLength, byte[] szData, Int32 nDataLength);

        /// <summary>
        /// Returns null both when the count is zero and when the search fills no entries, so
        /// callers get null rather than an empty array.
        /// </summary>
        public static GVDEV_INFO[] GetDeviceList(GVHID_INFO hid)
        {
            int nSize = GetCount(hid);

            if (nSize == 0) { 
                return null;
            }

            GVDEV_INFO[] devList = new GVDEV_INFO[nSize];
            int SizeOf = Marshal.SizeOf(typeof(GVDEV_INFO));

            // Leaves room for one more entry than counted. For example, in a 64-bit process
            // GVDEV_INFO is 8 + 2 + 2 bytes padded to 16, so a count of 3 allocates 64 bytes.
            IntPtr pDevList = Marshal.AllocHGlobal(SizeOf * (nSize + 1));
            // Search writes the number of entries it filled back into nSize. The list is cut to
            // that many, and never grows past the count taken above.
            Search(hid, pDevList, ref nSize);
            Array.Resize(ref devList, Math.Min(nSize, devList.Length));

            // marshaling
            for (int i = 0; i < devList.Length; i++)
            {
                // Offsets grow by the marshaled size, so with 16-byte entries and two filled
                // entries they are 0 and 16. The address is built through long so that it holds a
                // full 64-bit pointer.
                IntPtr p = (IntPtr)((long)pDevList + (i * SizeOf));
                devList[i] = (GVDEV_INFO)Marshal.PtrToStructure(p, typeof(GVDEV_INFO));
            }

            // The buffer is freed only after every entry has been copied out, because
            // PtrToStructure reads from it.
            Marshal.FreeHGlobal(pDevList);

            return devList.Length != 0 ? devList : null;
        }
    }
}
