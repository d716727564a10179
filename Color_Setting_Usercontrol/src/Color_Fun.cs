/*
 * Converts between WPF Color values and unsigned 32-bit integers packed as ARGB, with alpha in the
 * top byte and blue in the bottom byte.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System;
using System.Drawing;
using System.Text;

namespace Color_Setting_Usercontrol
{
    public static class Color_Fun
    {
        static public System.Windows.Media.Color Int_To_Color(UInt32 Argb)
        {
            // A colour without full alpha becomes opaque, so 0x00112233 and 0x80112233 are treated as 0xFF112233.
            if((Argb & 0xFF000000) != 0xFF000000 )
            {
                Argb |= 0xFF000000;
            }
            // GetBytes follows the machine byte order, so on little-endian hardware temp[0] is the
            // low byte: 0xFF112233 gives A=FF, R=11, G=22, B=33.
            byte[] temp = BitConverter.GetBytes(Argb);
            return System.Windows.Media.Color.FromArgb(temp[3], temp[2], temp[1], temp[0]);
        }

        static public UInt32 Color_To_Int(System.Windows.Media.Color color)
        {
            // Alpha is packed unchanged, so a colour with A below 0xFF becomes opaque again when
            // passed back through Int_To_Color.
            return (UInt32)(color.A) << 24 |
                   (UInt32)(color.R) << 16 |
                   (UInt32)(color.G) << 8 |
                   (UInt32)(color.B);
        }
    }
}
