using System;
using System.IO;
using System.Linq;
using ExtLIB_Loader_Lib;
using GCC_Main_COMM_Fun;
using LorroRen;
using Xunit;

namespace Tests
{
    public class GccDataTests
    {
        [Fact]
        public void Shipped_class_map_sends_the_baseboard_and_no_other_smbios_entry_to_the_motherboard_plug_in()
        {
            // Each line is read as Get_Class_Map_From_File reads it.
            var Map = File.ReadLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "CalssMapJson.txt"))
                .Select(L => Json_Fun.From_Json_String(L, typeof(Lib_Map_Class)) as Lib_Map_Class).ToList();
            Assert.DoesNotContain(null, Map);

            var Data = new SMBIOSdata();
            var Table = new SMBIOStable { p_bFormattedSection = new byte[] { 2, 8, 0, 0, 1, 2, 0, 0 }, p_sStrings = new[] { "Board Co", "X1" } };
            // Matched as MainWindow.Get_Lib_Path matches: the hardware ID contains HW_ID.
            Func<int, string[]> Classes = Index =>
            {
                string Id = Data.GetSMBIOSTableInfo(Table, Index).HARDWAREID;
                return Map.Where(M => Id.IndexOf(M.HW_ID) != -1).Select(M => M.Class_name).ToArray();
            };
            Assert.Equal(new[] { "GBT_MB_Update.GBT_MB_UpdateControl" }, Classes(2));
            Assert.Empty(Classes(0));
            Assert.Empty(Classes(1));
        }
    }
}
