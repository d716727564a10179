using System.Collections.Generic;
using System.IO;
using HTTP_LIB;
using Xunit;

namespace Tests
{
    public class HttpDlLibTests
    {
        [Fact]
        public void Get_downloads_into_a_new_folder_and_Head_gives_the_size_and_failures_give_0()
        {
            byte[] Body = new byte[3000];
            Body[2999] = 7;
            string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string File_Path = Path.Combine(Dir, "sub", "ver2.ini");
            using (var Server = new Local_Http_Server(new Dictionary<string, byte[]> { { "/GCC/ver2.ini", Body } }))
            {
                try
                {
                    Assert.True(HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Server.Base + "GCC/ver2.ini", File_Path) > 0);
                    Assert.Equal(Body, File.ReadAllBytes(File_Path));
                    Assert.Equal(0, HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Server.Base + "GCC/none.ini", File_Path + "2"));
                    Assert.False(File.Exists(File_Path + "2"));

                    HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Server.Base + "GCC/ver2.ini", out int Size, out string Modified);
                    Assert.Equal(3000, Size);
                    Assert.NotEqual("", Modified);
                    HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Server.Base + "GCC/none.ini", out Size, out Modified);
                    Assert.Equal(0, Size);
                    Assert.Equal("", Modified);
                }
                finally
                {
                    if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
                }
            }
        }
    }
}
