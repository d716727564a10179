using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace UIEffect
{
    /// <summary>
    /// A hue/saturation disc: hue is the angle, counter-clockwise from the right in degrees, and
    /// saturation the distance from the centre, 0 there and 1 on the rim. Lightness is 0.5 (full
    /// colour) everywhere on the disc.
    /// </summary>
    public class WPF_Color_wheel
    {
        public Bitmap Whelle_Bmp;
        public HSLColor Selected_Color;

        /// <summary>
        /// Draws the disc into a Width x Height bitmap; pixels off the disc stay transparent.
        /// </summary>
        public WPF_Color_wheel(int Width, int Height)
        {
            Whelle_Bmp = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            BitmapData Data = Whelle_Bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            int[] Pixels = new int[Data.Stride / 4 * Height];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    HSLColor Pixel_Color;
                    if (Get_Wheel_Color(x + 0.5, y + 0.5, Width, Height, out Pixel_Color))
                    {
                        Pixels[y * Data.Stride / 4 + x] = Pixel_Color.Color.ToArgb();
                    }
                }
            }
            Marshal.Copy(Pixels, 0, Data.Scan0, Pixels.Length);
            Whelle_Bmp.UnlockBits(Data);
        }

        /// <summary>
        /// Mouse_Point is in a Width x Height image of the disc. True when it lies on the disc; the
        /// colour under it is then kept in Selected_Color, otherwise Selected_Color is unchanged.
        /// </summary>
        public bool Get_Sel_Color(System.Windows.Point Mouse_Point, double Width, double Height)
        {
            HSLColor Sel_Color;
            if (!Get_Wheel_Color(Mouse_Point.X, Mouse_Point.Y, Width, Height, out Sel_Color))
            {
                return false;
            }
            Selected_Color = Sel_Color;
            return true;
        }

        /// <summary>
        /// Position of a colour's hue and saturation in a Width x Height image of the disc.
        /// </summary>
        public System.Windows.Point Get_Color_Point(HSLColor Color, double Width, double Height)
        {
            double Radius = Math.Min(Width, Height) / 2;
            double Angle = Color.Hue * Math.PI / 180;
            return new System.Windows.Point(Width / 2 + Math.Cos(Angle) * Color.Saturation * Radius,
                                            Height / 2 - Math.Sin(Angle) * Color.Saturation * Radius);
        }

        private static bool Get_Wheel_Color(double X, double Y, double Width, double Height, out HSLColor Wheel_Color)
        {
            double Radius = Math.Min(Width, Height) / 2;
            double dX = X - Width / 2;
            double dY = Height / 2 - Y;
            double Distance = Math.Sqrt(dX * dX + dY * dY);
            Wheel_Color = new HSLColor();
            if (Distance > Radius)
            {
                return false;
            }
            double Hue = Math.Atan2(dY, dX) * 180 / Math.PI;
            Wheel_Color.Hue = Hue < 0 ? Hue + 360 : Hue;
            Wheel_Color.Saturation = Distance / Radius;
            Wheel_Color.Lightness = 0.5;
            return true;
        }

        /// <summary>
        /// A colour as hue (degrees), saturation and lightness (0 to 1; lightness 0.5 is full
        /// colour). A value type: assigning one HSLColor to another copies it.
        /// </summary>
        public struct HSLColor
        {
            public double Hue;
            public double Saturation;
            public double Lightness;

            public HSLColor(Color color)
            {
                Hue = color.GetHue();
                Saturation = color.GetSaturation();
                Lightness = color.GetBrightness();
            }

            /// <summary>
            /// The opaque RGB colour of Hue, Saturation and Lightness; any hue is taken modulo 360.
            /// </summary>
            public Color Color
            {
                get
                {
                    double Chroma = (1 - Math.Abs(2 * Lightness - 1)) * Saturation;
                    double Sector = ((Hue % 360 + 360) % 360) / 60;
                    double Second = Chroma * (1 - Math.Abs(Sector % 2 - 1));
                    double R = 0, G = 0, B = 0;
                    switch ((int)Sector)
                    {
                        case 0: R = Chroma; G = Second; break;
                        case 1: R = Second; G = Chroma; break;
                        case 2: G = Chroma; B = Second; break;
                        case 3: G = Second; B = Chroma; break;
                        case 4: R = Second; B = Chroma; break;
                        default: R = Chroma; B = Second; break;
                    }
                    double Min = Lightness - Chroma / 2;
                    return Color.FromArgb(To_Byte(R + Min), To_Byte(G + Min), To_Byte(B + Min));
                }
            }

            private static int To_Byte(double Value)
            {
                return (int)Math.Round(Math.Max(0, Math.Min(1, Value)) * 255);
            }
        }
    }
}
