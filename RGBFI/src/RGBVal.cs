/*
 * Holds one colour as three bytes and packs it to or from a 24-bit 0xRRGGBB integer, with red in
 * bits 16 to 23.
 */
using System;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4F8E4902-BFF9-4EFC-BD83-D8AD2AFF3B9A")]
    public class RGBVal : IRGBVal
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public RGBVal(byte r, byte g, byte b)
        {
            this.R = r; this.G = g; this.B = b;
        }

        public void SetRGB(uint uVal)
        {
            // Drops the top byte, so 0x12345678 becomes 0x345678, giving R 0x34, G 0x56, B 0x78.
            uVal &= 0xffffff;
            this.R = (byte)((uVal & 0xff0000) >> 16);
            this.G = (byte)((uVal & 0x00ff00) >> 8);
            this.B = (byte)(uVal & 0x0000ff);
        }

        public uint RGBtoUInt32()
        {
            // The top byte of the result is always zero, so SetRGB of this value restores the same
            // channels.
            return ((uint)(this.R) << 16) | ((uint)(this.G) << 8) | (this.B);
        }

    }
}
