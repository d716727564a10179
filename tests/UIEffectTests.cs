/*
 * Checks the colour wheel's HSL conversion, including exact round trips and hue wrap-around. It
 * also checks that a point computed for a colour on a wheel picks that same colour back.
 */
using System.Drawing;
using UIEffect;
using Xunit;

namespace Tests
{
    public class UIEffectTests
    {
        [Fact]
        public void HSLColor_reads_hue_saturation_lightness_and_gives_the_colour_back()
        {
            var red = new WPF_Color_wheel.HSLColor(Color.FromArgb(255, 0, 0));
            Assert.Equal(0, red.Hue, 6);
            Assert.Equal(1, red.Saturation, 6);
            Assert.Equal(0.5, red.Lightness, 6);
            foreach (var c in new[] { Color.FromArgb(0x12, 0xAB, 0x34), Color.FromArgb(255, 192, 203), Color.FromArgb(40, 40, 200), Color.FromArgb(128, 128, 128) })
            {
                Assert.Equal(c.ToArgb(), new WPF_Color_wheel.HSLColor(c).Color.ToArgb());
            }
            // A hue of 480 degrees must act as 120, turning pure red into pure green.
            red.Hue += 360 + 120;
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), red.Color.ToArgb());
        }

        [Fact]
        public void Colour_wheel_marks_a_colour_where_picking_gives_it_back()
        {
            var wheel = new WPF_Color_wheel(60, 60);
            var sky = new WPF_Color_wheel.HSLColor(Color.FromArgb(100, 150, 200));
            // The 60 by 60 bitmap is shown at 240 by 240, so the point is in display units and the
            // pixel check below divides by 4.
            var pt = wheel.Get_Color_Point(sky, 240, 240);
            Assert.True(wheel.Get_Sel_Color(pt, 240, 240));
            Assert.Equal(sky.Hue, wheel.Selected_Color.Hue, 6);
            Assert.Equal(sky.Saturation, wheel.Selected_Color.Saturation, 6);
            Assert.InRange(wheel.Whelle_Bmp.GetPixel((int)(pt.X / 4), (int)(pt.Y / 4)).GetHue(), sky.Hue - 5, sky.Hue + 5);
            // A corner point lies outside the wheel, so it is not picked and its pixel is
            // transparent.
            Assert.False(wheel.Get_Sel_Color(new System.Windows.Point(2, 2), 240, 240));
            Assert.Equal(0, wheel.Whelle_Bmp.GetPixel(0, 0).A);
        }
    }
}
