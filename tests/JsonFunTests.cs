/*
 * Checks that Json_Fun serializes an object under a given type and reads it back under the same
 * type. It does this for an update list and for a device capability description, and checks that
 * text which is not JSON comes back as null instead of throwing.
 */
using System.Collections.Generic;
using LorroRen;
using Xunit;

namespace Tests
{
    public class JsonFunTests
    {
        [Fact]
        public void Update_list_and_capability_round_trip_and_bad_text_gives_null()
        {
            var list = new List<UpdateItemInfo>
            {
                new UpdateItemInfo { Name = "LIB", Version = "1.0", NewVersion = "1.1", ItemType = UpdateType.Software,
                    Link = "http://127.0.0.1/x.exe", Status = new StatusInfo { ProgressValue = 5 } }
            };
            // The list goes to a string and back; the nested StatusInfo and the UpdateType enum
            // must both survive, so ProgressValue 5 and Software come back unchanged.
            string json = Json_Fun.Get_Json_String(list, typeof(List<UpdateItemInfo>));
            var back = (List<UpdateItemInfo>)Json_Fun.From_Json_String(json, typeof(List<UpdateItemInfo>));
            Assert.Single(back);
            Assert.Equal("1.1", back[0].NewVersion);
            Assert.Equal(UpdateType.Software, back[0].ItemType);
            Assert.Equal(5, back[0].Status.ProgressValue);

            var cap = new Device_Capability_Desp { Support_Flag = 9, Device_ID = 2, Device_Category_ID = -1,
                Device_Desp_Name = "LIB Update", Ext_Desp = new Dictionary<string, string> { { "Update_List", "[]" } } };
            var capBack = (Device_Capability_Desp)Json_Fun.From_Json_String(
                Json_Fun.Get_Json_String(cap, typeof(Device_Capability_Desp)), typeof(Device_Capability_Desp));
            Assert.Equal(9, capBack.Support_Flag);
            Assert.Equal(-1, capBack.Device_Category_ID);
            Assert.Equal("[]", capBack.Ext_Desp["Update_List"]);

            Assert.Null(Json_Fun.From_Json_String("not json", typeof(Device_Capability_Desp)));
        }
    }
}
