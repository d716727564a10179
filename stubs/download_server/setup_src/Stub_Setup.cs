// Stand-in for a library's setup program on the download-server stand-in (see ../README.md).
// Named <LIB>_<Ver>.exe on the server, it "installs" by writing <Ver> to the registry value
// where GCC's web sync reads the installed version of <LIB>, and exits with 0 (1 on failure).
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;

static class Stub_Setup
{
    static int Main()
    {
        try
        {
            string Name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            int Split = Name.LastIndexOf('_');
            using (RegistryKey Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"SOFTWARE\NORRANO\Control Center"))
            {
                Key.SetValue(Name.Substring(0, Split) + " Version", Name.Substring(Split + 1));
            }
            return 0;
        }
        catch (Exception)
        {
            return 1;
        }
    }
}
