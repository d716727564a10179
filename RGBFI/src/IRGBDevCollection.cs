/*
 * Declares a COM-visible, indexable collection of devices that also works with foreach through
 * IEnumerable<IRGBDev>.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace RGBFI
{
    [Guid("8E5ABCE5-CC61-40D8-97E8-DB2DCE006469")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRGBDevCollection: IEnumerable<IRGBDev>
    {
        int Count { get; }
        IRGBDev this[int index] { get; set; }
    }
}
