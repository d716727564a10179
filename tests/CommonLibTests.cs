using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GCC_Main_COMM_Fun;
using Xunit;

namespace Tests
{
    public class CommonLibTests
    {
        /// <summary>
        /// Builds one SMBIOS structure: the formatted area, then each string NUL-terminated, then a
        /// closing NUL. With no strings the set is a double NUL.
        /// </summary>
        static byte[] Structure(byte[] Formatted, params string[] Strings)
        {
            var Bytes = new List<byte>(Formatted);
            foreach (string S in Strings)
            {
                Bytes.AddRange(System.Text.Encoding.ASCII.GetBytes(S));
                Bytes.Add(0);
            }
            Bytes.Add(0);
            if (Strings.Length == 0)
            {
                Bytes.Add(0);
            }
            return Bytes.ToArray();
        }

        [Fact]
        public void Smbios_blob_splits_into_tables_and_pseudo_devices()
        {
            byte[] System_Table = new byte[0x1B];
            // Offsets 4, 5 and 0x1A hold string numbers 1, 2 and 3, giving "Maker", "Prod" and
            // "Fam".
            System_Table[0] = 1; System_Table[1] = 0x1B; System_Table[4] = 1; System_Table[5] = 2; System_Table[0x1A] = 3;
            var Blob = new List<byte>();
            // The trailing space in "Vendor X " is expected to be trimmed from the hardware ID.
            Blob.AddRange(Structure(new byte[] { 0, 6, 0, 0, 1, 2 }, "Vendor X ", "F1"));
            Blob.AddRange(Structure(System_Table, "Maker", "Prod", "Fam"));
            Blob.AddRange(Structure(new byte[] { 2, 8, 0, 0, 1, 0, 0, 0 }, "Board Co"));
            Blob.AddRange(Structure(new byte[] { 3, 5, 0, 0, 0 }));
            // Type 127 ends the table, so the structure after it is not counted; that gives 4
            // tables.
            Blob.AddRange(Structure(new byte[] { 127, 4, 0, 0 }));
            Blob.AddRange(Structure(new byte[] { 4, 5, 0, 0, 0 }));

            var Data = new SMBIOSdata { p_bRawData = Blob.ToArray() };
            Data.GetTables();

            Assert.Equal(4, Data.p_oSMBIOStables.Count);
            Assert.Equal(new[] { "Maker", "Prod", "Fam" }, Data.p_oSMBIOStables[1].p_sStrings);
            Assert.Empty(Data.p_oSMBIOStables[3].p_sStrings);
            Assert.Equal("BIOS\\Vendor X\\F1", Data.GetSMBIOSTableInfo(Data.p_oSMBIOStables[0], 0).HARDWAREID);
            Assert.Equal("System\\Maker\\Prod", Data.GetSMBIOSTableInfo(Data.p_oSMBIOStables[1], 1).HARDWAREID);
            Assert.Equal("SystemFamily\\Maker\\Fam", Data.GetSMBIOSTableInfo(Data.p_oSMBIOStables[1], 3).HARDWAREID);
            // String number 0 means no string.
            Assert.Equal("BaseBoard\\Board Co\\", Data.GetSMBIOSTableInfo(Data.p_oSMBIOStables[2], 2).HARDWAREID);
            // A structure too short for the fields gives no hardware ID.
            Assert.Null(Data.GetSMBIOSTableInfo(Data.p_oSMBIOStables[3], 0).HARDWAREID);
        }

        [Theory]
        [InlineData("de-DE", "de-DE")]
        [InlineData("it-IT", "en-US")]
        public void System_language_is_kept_when_supported_else_english(string Culture, string Expected)
        {
            // The thread culture is restored afterwards so that later tests on this thread keep
            // their culture.
            CultureInfo Old = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Culture);
                Assert.Equal(Expected, Tool_Fun.Get_System_Lang());
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = Old;
            }
        }

        [Fact]
        public void Log_lines_from_several_threads_all_arrive_whole()
        {
            // The log file builds up across runs, so a fresh mark selects only this run's lines.
            string Mark = Guid.NewGuid().ToString("N");
            var Threads = Enumerable.Range(0, 8).Select(T => new Thread(() =>
            {
                for (int I = 0; I < 50; I++)
                {
                    Log_Fun.Save_to_Log(Mark, T + "-" + I);
                }
            })).ToList();
            Threads.ForEach(T => T.Start());
            Threads.ForEach(T => T.Join());

            var Lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GCC_Log.txt"))
                .Where(L => L.Contains(Mark)).Select(L => L.Substring(L.IndexOf(Mark) + Mark.Length + 1)).ToList();
            Assert.Equal(400, Lines.Count);
            // 8 threads × 50 lines = 400. All must be distinct, so no line was lost or merged.
            Assert.Equal(400, Lines.Distinct().Count());
        }
    }
}
