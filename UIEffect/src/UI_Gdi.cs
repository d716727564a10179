using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace UIEffect
{
    /// <summary>
    /// Helpers for drawing with GDI+ at device-pixel size and showing the result in WPF.
    /// </summary>
    public static class UI_Gdi
    {
        /// <summary>
        /// Device pixels per WPF unit (1/96 inch) of the screen: 1.0 at 96 dpi, 1.5 at 144 dpi.
        /// </summary>
        public static double Get_DIP()
        {
            using (Graphics Screen = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                return Screen.DpiX / 96.0;
            }
        }

        /// <summary>
        /// A size in WPF units scaled to device pixels.
        /// </summary>
        public static Size Get_Copy_Size(Size Source_Size, double DIP)
        {
            return new Size((int)(Source_Size.Width * DIP), (int)(Source_Size.Height * DIP));
        }

        /// <summary>
        /// The bitmap with all its pixels, sized Width x Height in WPF units.
        /// </summary>
        public static ImageSource Bitmap_to_imagesource(Bitmap Bmp, int Width, int Height)
        {
            BitmapData Data = Bmp.LockBits(new Rectangle(0, 0, Bmp.Width, Bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                BitmapSource Source = BitmapSource.Create(Bmp.Width, Bmp.Height, 96.0 * Bmp.Width / Width, 96.0 * Bmp.Height / Height,
                                                          PixelFormats.Bgra32, null, Data.Scan0, Data.Stride * Bmp.Height, Data.Stride);
                Source.Freeze();
                return Source;
            }
            finally
            {
                Bmp.UnlockBits(Data);
            }
        }
    }
}
