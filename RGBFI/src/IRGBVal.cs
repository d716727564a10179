/*
 * Declares a COM-visible colour with three byte channels and conversion to and from a packed
 * UInt32.
 */
using System;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [Guid("5E802587-3E3C-419D-85CF-9503B1171587")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRGBVal
    {
        byte R { get; set; }
        byte G { get; set; }
        byte B { get; set; }
        void SetRGB(UInt32 uVal);
        UInt32 RGBtoUInt32();
    }
}
