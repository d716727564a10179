/*
 * Writes a small CSV with a header row to a temporary file and reads it through
 * PackageInfoAssistant. It checks that enum columns parse by name, that a quoted comma list
 * becomes combined PackageTypes flags, and that a missing file empties the list.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Norrano.DeviceDriver;
using Xunit;

namespace Tests
{
    public class PackageInfoAssistantTests
    {
        [Fact]
        public void Read_parses_enum_names_and_flags_and_a_missing_file_gives_an_empty_list()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            File.WriteAllText(file,
                "DriverID,DisplayName,PackageType,RegistryKeyView,RegistryKeyPath,RegistryKeyName\n" +
                "7,Chipset,Driver,Registry64,SOFTWARE\\Vendor\\Chipset,Version\n" +
                "9,Both,\"Application, Driver\",Default,SOFTWARE\\Vendor\\Both,DisplayVersion\n");
            try
            {
                var assistant = new PackageInfoAssistant { FilePath = file };
                // The list starts with one placeholder entry; the count of 2 after Read shows that
                // Read replaces the contents rather than appending.
                var list = new List<PackageInfo> { new PackageInfo() };
                assistant.Read(ref list);
                Assert.Equal(2, list.Count);
                Assert.Equal(7, list[0].DriverID);
                Assert.Equal(PackageTypes.Driver, list[0].PackageType);
                Assert.Equal(RegistryView.Registry64, list[0].RegistryKeyView);
                Assert.Equal("SOFTWARE\\Vendor\\Chipset", list[0].RegistryKeyPath);
                Assert.Equal(PackageTypes.Application | PackageTypes.Driver, list[1].PackageType);

                assistant.FilePath = file + ".missing";
                assistant.Read(ref list);
                Assert.Empty(list);
            }
            finally
            {
                // Deleting in finally removes the temporary file even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
