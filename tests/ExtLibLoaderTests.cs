using System.Collections.Generic;
using System.IO;
using System.Text;
using ExtLIB_Loader_Lib;
using GCC_Main_COMM_Fun;
using LorroRen;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    [Collection("Download server setting")]
    public class ExtLibLoaderTests
    {
        static Device_Capability_Desp Cap(int Category, int Id, Capability_Keys Flags)
        {
            return new Device_Capability_Desp { Device_Category_ID = Category, Device_ID = Id, Support_Flag = (int)Flags };
        }

        [Fact]
        public void Add_Device_ors_flags_per_device_and_Find_Lib_Index_wants_every_bit_from_one_library()
        {
            var List = new List<Device_Info_Class>();
            var Saved = new List<Device_Info_Class>();
            Saved.Add(new Device_Info_Class { Device_Cap = Cap(2, 0, 0), isSync = false });
            Device_Info_Class.Add_Device(ref List, Cap(1, 0, Capability_Keys.Cap_General | Capability_Keys.Cap_RGB), 0, Saved);
            Device_Info_Class.Add_Device(ref List, Cap(1, 0, Capability_Keys.Cap_RGB | Capability_Keys.Cap_Update), 1, Saved);
            Device_Info_Class.Add_Device(ref List, Cap(2, 0, Capability_Keys.Cap_RGB), 1, Saved);

            Assert.Equal(2, List.Count);
            Assert.Equal(0x51, List[0].Device_Cap.Support_Flag);
            Assert.Equal("VgaCard", List[0].Device_Cap.Device_Desp_Name);
            Assert.False(List[1].isSync);
            Assert.Equal(0, Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, Cap(1, 0, 0), List));
            Assert.Equal(1, Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_Update, Cap(1, 0, 0), List));
            Assert.Equal(-1, Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_General | Capability_Keys.Cap_Update, Cap(1, 0, 0), List));
            Assert.Equal(-1, Device_Info_Class.Find_Lib_Index(Capability_Keys.Cap_RGB, Cap(1, 5, 0), List));
            Assert.Equal(new List<Capability_Keys> { Capability_Keys.Cap_General, Capability_Keys.Cap_RGB }, Device_Info_Class.Get_All_Cap(ref List));
        }

        [Fact]
        public void Class_map_file_is_read_line_by_line_and_a_bad_line_is_skipped()
        {
            string Map_File = Tool_Fun.Get_Current_Run_Path() + "\\Lib\\" + "CalssMapJson.txt";
            Directory.CreateDirectory(Path.GetDirectoryName(Map_File));
            File.WriteAllLines(Map_File, new[] {
                "{\"HW_ID\":\"VID_1044&PID_7A39\",\"Class_name\":\"Kb_UC.Kb\"}",
                "not json",
                "{\"HW_ID\":\"PCI\\\\VEN_8086\",\"Class_name\":\"Mb_UC.Mb\"}" });
            try
            {
                var Loader = new GCC_Lib_Loader_Class();
                Assert.Equal(2, Loader.Get_Class_Map_From_File());
                Assert.Equal("Kb_UC.Kb", Loader.Class_Map_List[0].Class_name);
                Assert.Equal("PCI\\VEN_8086", Loader.Class_Map_List[1].HW_ID);
                File.Delete(Map_File);
                Assert.Equal(0, Loader.Get_Class_Map_From_File());
                Assert.Empty(Loader.Class_Map_List);
            }
            finally
            {
                File.Delete(Map_File);
            }
        }

        [Fact]
        public void Web_sync_skips_a_library_whose_ini_lacks_ApName_and_goes_on_to_the_next()
        {
            var Files = new Dictionary<string, byte[]> {
                { "/LiveUpdate4//GCC/ver2.ini", Encoding.ASCII.GetBytes("{\"Class_name\":\"A.A\",\"LIB\":\"A\"}\r\n{\"Class_name\":\"B.B\",\"LIB\":\"B\"}\r\n") },
                { "/LiveUpdate4/GCC/A/ver2.ini", Encoding.ASCII.GetBytes("[Info]\r\nVer=1.0.0.0\r\nApNum=1\r\n") },
                { "/LiveUpdate4/GCC/B/ver2.ini", Encoding.ASCII.GetBytes("[Info]\r\nApName=B\r\nVer=1.0.0.0\r\nApNum=2\r\nSize=4\r\n") } };
            string Old_Addr;
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GCC"))
                Old_Addr = Key.GetValue(Download_Lib_Class.DL_Server_Key_Name) as string;
            using (var Server = new Local_Http_Server(Files))
            {
                try
                {
                    Tool_Fun.Save_To_Key(Download_Lib_Class.DL_Server_Key_Name, Server.Base + "LiveUpdate4/");
                    var Sync = new Web_Sync_Class();
                    List<Device_Capability_Desp> Result = null;
                    Sync.UI_Event += List => Result = List;
                    Sync.Start_Web_Sync(new List<string> { "A.A", "B.B" });

                    Assert.Contains("/LiveUpdate4/GCC/B/ver2.ini", Server.Paths);
                    Assert.Equal("LIB Update", Assert.Single(Result).Device_Desp_Name);
                }
                finally
                {
                    using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GCC"))
                    {
                        if (Old_Addr == null) Key.DeleteValue(Download_Lib_Class.DL_Server_Key_Name, false);
                        else Key.SetValue(Download_Lib_Class.DL_Server_Key_Name, Old_Addr);
                        Key.Flush();
                    }
                }
            }
        }
    }
}
