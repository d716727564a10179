/*
 * Declares the COM device interface: a read-only id and name, a settable info string and colour
 * collection, and calls that return int results.
 */
using System;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [Guid("B56F9F10-F1DD-4465-81BF-910A4F2942D5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRGBDev
    {
        int DevId { get; }
        string DeviceName { get; }
        string sInfo { get; set; }
        IRGBValCollection RGBs { get; set; }
        void QueryInfo(int Option);
        int SetAllLedColor(UInt32 rgb_val);
        int Apply(int Option);

    }
}
