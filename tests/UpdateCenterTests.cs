/*
 * Checks two static helpers of Update_Run_Class. One reads an update list out of the capability's
 * Ext_Desp dictionary by key; the other downloads an item's Link through the local test server.
 */
using GCC_Main_COMM_Fun;
using LorroRen;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Update_Center;
using Xunit;

namespace Tests
{
    public class UpdateCenterTests
    {
        // SyncUI reads the two lists as GCC writes them; an empty or missing list is no list.
        [Fact]
        public void Get_Update_List_reads_the_lists_GCC_hands_over()
        {
            // isSelected and Product are set so the test can show that these fields survive the
            // JSON round trip, not only Name.
            var Items = new List<UpdateItemInfo> { new UpdateItemInfo { Name = "Lib A", isSelected = true, Product = Category_ID_Enum.GBT_Center, Link = "http://127.0.0.1/GCC/A/A_1.0.exe" } };
            var Ext_Desp = new Dictionary<string, string>
            {
                { "Update_List", Json_Fun.Get_Json_String(Items, typeof(List<UpdateItemInfo>)) },
                { "Update_List_Gen2", "" }
            };
            var Got = Update_Run_Class.Get_Update_List(Ext_Desp, "Update_List");
            Assert.Equal(new[] { "Lib A" }, Got.ConvertAll(X => X.Name));
            Assert.True(Got[0].isSelected);
            Assert.Equal(Category_ID_Enum.GBT_Center, Got[0].Product);
            // An empty string, a missing key and text that is not JSON each give an empty list,
            // never null, since Assert.Empty fails on null.
            Assert.Empty(Update_Run_Class.Get_Update_List(Ext_Desp, "Update_List_Gen2"));
            Assert.Empty(Update_Run_Class.Get_Update_List(Ext_Desp, "Other"));
            Assert.Empty(Update_Run_Class.Get_Update_List(new Dictionary<string, string> { { "Update_List", "not json" } }, "Update_List"));
        }

        // The install step downloads each Link into LIB\Download under its own file name; a link
        // the server does not have gives "".
        [Fact]
        public void Download_Item_saves_the_link_into_LIB_Download()
        {
            byte[] Body = Encoding.ASCII.GetBytes("setup bytes");
            using (var Server = new Local_Http_Server(new Dictionary<string, byte[]> { { "/GCC/A/A_1.0.exe", Body } }))
            {
                string File_Path = Update_Run_Class.Download_Item(new UpdateItemInfo { Link = Server.Base + "GCC/A/A_1.0.exe" });
                // The saved name is the last segment of the link path, placed under LIB\Download
                // in the current run path.
                Assert.Equal(Path.Combine(Tool_Fun.Get_Current_Run_Path(), "LIB", "Download", "A_1.0.exe"), File_Path);
                Assert.Equal(Body, File.ReadAllBytes(File_Path));
                // The file is removed so that repeated runs start without it.
                File.Delete(File_Path);
                Assert.Equal("", Update_Run_Class.Download_Item(new UpdateItemInfo { Link = Server.Base + "GCC/B/B_1.0.exe" }));
            }
        }
    }
}
