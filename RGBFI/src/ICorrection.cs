/*
 * Declares a COM interface based on IUnknown under a fixed GUID, so native callers reach its
 * members through a vtable laid out in the declared order.
 */
using System;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [Guid("F63FDD8B-69B2-41E5-8B30-DE0AE2A2241E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICorrection
    {
        int PrepareCorrection(StripLight strip);
        void CorrectionStep1();
        void CorrectionStep2();
        void CorrectionStep3();
        int CorrectionDone();
        int WhatColorSee(int step, int color_see);
        int WhiteLightSwitch(bool bOn);
    }
}
