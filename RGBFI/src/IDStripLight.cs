/*
 * Declares an IUnknown-based COM interface with a fixed GUID; GetRGBSequence takes its array by
 * ref, so the callee may hand back a different array.
 */
using System;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [Guid("950B99A4-0188-460D-99EF-E92B2DE9A85D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDStripLight
    {
        Int32 InitStrip(Int32 select_strip, Int32 led_count);
        Int32 GetRGBSequence(ref Int32[] rgbSeq);
        Int32 DirectControlStart(int select_strip);
        void UpdatePattern(int select_strip, byte[] buf);

    }
}
