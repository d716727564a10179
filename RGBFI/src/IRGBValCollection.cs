/*
 * Declares a COM-visible, indexable ICollection of colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [Guid("691328F7-E090-4466-8371-AF46BFE3BF08")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRGBValCollection: ICollection<IRGBVal>
    {
        /// <summary>
        /// Redeclared with new, hiding ICollection&lt;IRGBVal&gt;.Count; one public Count property
        /// in an implementing class satisfies both.
        /// </summary>
        new int Count { get; }
        IRGBVal this[int index] { get; set; }
    }
}
