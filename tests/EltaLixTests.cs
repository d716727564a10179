using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EltaLix;
using Xunit;

namespace Tests
{
    public class EltaLixTests
    {
        [Fact]
        public void LoadSpeedValFromXml_fills_the_tables_from_sp_xml_and_gives_0_without_the_file()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Assert.Equal(0u, Ani_Time_Table_Class.LoadSpeedValFromXml("MB", dir));
            File.WriteAllText(dir + "sp.xml", "<html><MB><Breathing><sp wtBase0='x' wtBase1='1'/><sp wtBase0='111' wtBase1='222'/></Breathing>"
                + "<Flash><sp wtBase0='1' wtBase1='2' wtBase2='3'/></Flash><Cycle><sp wtBase0='44'/></Cycle></MB></html>");
            var pluse = (int[,])Ani_Time_Table_Class.PluseTiming.Clone();
            var flash = (int[,])Ani_Time_Table_Class.FlashTiming.Clone();
            var cycle = (int[])Ani_Time_Table_Class.CycleTiming.Clone();
            try
            {
                Assert.Equal(1u, Ani_Time_Table_Class.LoadSpeedValFromXml("MB", dir));
                Assert.Equal(111, Ani_Time_Table_Class.PluseTiming[0, 0]);
                Assert.Equal(222, Ani_Time_Table_Class.PluseTiming[0, 1]);
                Assert.Equal(1400, Ani_Time_Table_Class.PluseTiming[1, 0]);
                Assert.Equal(3, Ani_Time_Table_Class.FlashTiming[0, 2]);
                Assert.Equal(8000, Ani_Time_Table_Class.DFlashTiming[0, 2]);
                Assert.Equal(44, Ani_Time_Table_Class.CycleTiming[0]);
            }
            finally
            {
                Ani_Time_Table_Class.PluseTiming = pluse;
                Ani_Time_Table_Class.FlashTiming = flash;
                Ani_Time_Table_Class.CycleTiming = cycle;
                Directory.Delete(dir, true);
            }
        }

        static RGBAni.Ani_Pattern_Class Pattern(int mode, uint from, uint to, int steps)
        {
            return new RGBAni.Ani_Pattern_Class { Mode = mode, wtBase0 = 0, wtBase1 = 0, wtBase2 = 0, Steps = steps, From_Color = from, To_Color = to };
        }

        [Fact]
        public void Breath_on_a_pale_colour_comes_back_to_it_and_dims_again()
        {
            var ani = Pattern(1, 0xFFFFC0C0, 0xFF000000, 10);
            double pale = ani.Return_HSL.Lightness;
            var seen = new List<double>();
            for (int i = 0; i < 60; i++)
            {
                Assert.True(ani.Ani_Fun());
                seen.Add(ani.Return_HSL.Lightness);
            }
            int back = seen.FindIndex(5, l => l >= pale - 1e-9);
            Assert.True(back > 0);
            Assert.Contains(seen.Skip(back), l => l < 0.01);
        }

        [Fact]
        public void Flash_shows_the_same_on_colour_in_every_burst()
        {
            var ani = Pattern(4, 0xFF20A0FF, 0xFF000000, 2);
            var on = new List<int>();
            for (int i = 0; i < 15; i++)
            {
                ani.Ani_Fun();
                if (ani.Return_HSL.Lightness > 0)
                {
                    on.Add(ani.Return_HSL.Color.ToArgb());
                }
            }
            Assert.True(on.Count >= 6);
            Assert.All(on, c => Assert.Equal(System.Drawing.Color.FromArgb(0x20, 0xA0, 0xFF).ToArgb(), c));
        }

        [Fact]
        public void Pattern_Comm_and_Pattern_Type_Enum_hold_the_same_effect_numbers()
        {
            var comm = typeof(JalneLin.Pattern_Comm).GetFields(BindingFlags.Public | BindingFlags.Static)
                .ToDictionary(f => f.Name, f => f.GetRawConstantValue());
            var patterns = typeof(Pattern_But_Usercontrol.Pattern_Type_Enum).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.Name.StartsWith("PatternType_")).ToDictionary(f => f.Name, f => f.GetRawConstantValue());
            Assert.Equal(68, comm.Count);
            Assert.Equal(comm.OrderBy(p => p.Key), patterns.OrderBy(p => p.Key));
        }
    }
}
