/*
 * Loads a WPF image from a resource compiled into a named assembly by building a pack URI, and
 * returns null instead of throwing if the URI or the image load fails.
 */
using System;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Pattern_But_Usercontrol
{
    public static class Comm_Fun
    {
        public static ImageSource doGetImageSourceFromResource(string psAssemblyName, string psResourceName)
        {
            try
            {
                Uri oUri = new Uri("pack://application:,,,/" + psAssemblyName + ";component/" + psResourceName, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(oUri);
            }
            catch (Exception )
            {
                return null;
            }
        }
    }
   
}
