using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GvLoader
{
    public static class GvLoader
    {
        /// <summary>
        /// Class name of the graphics-card plug-in, the one answer of Check.
        /// </summary>
        public const string VGA_Class_Name = "GBT_rgbVGA_UC.ucRGB_VGA";

        private static readonly object Check_Lock = new object();
        private static GVDISP_VGA_INFO? Vga_Info = null;
        // "VVVV:DDDD" of every ID found so far, so that a removed device (no longer reported) still matches.
        private static readonly HashSet<string> Found_IDs = new HashSet<string>();

        /// <summary>
        /// True when HW_ID (a SetupAPI hardware ID) names a graphics card that GvDisplayA reports
        /// (PCI VEN/DEV against its VGA list) or a device that HidDriver finds (VID/PID); Class_Name
        /// is then VGA_Class_Name. With isPlugin false the device has just been removed, so it
        /// matches when it was found before.
        /// </summary>
        public static bool Check(string HW_ID, ref string Class_Name, bool isPlugin = true)
        {
            bool Found = false;
            Match Pci = Regex.Match(HW_ID, @"VEN_([0-9A-F]{4})&DEV_([0-9A-F]{4})", RegexOptions.IgnoreCase);
            Match Hid = Regex.Match(HW_ID, @"VID_([0-9A-F]{4})&PID_([0-9A-F]{4})", RegexOptions.IgnoreCase);
            Match Id = Pci.Success ? Pci : Hid;
            if (!Id.Success)
            {
                return false;
            }
            ushort VID = Convert.ToUInt16(Id.Groups[1].Value, 16);
            ushort DID = Convert.ToUInt16(Id.Groups[2].Value, 16);
            string Key = Id.Groups[1].Value.ToUpper() + ":" + Id.Groups[2].Value.ToUpper();
            lock (Check_Lock)
            {
                if (!isPlugin)
                {
                    Found = Found_IDs.Contains(Key);
                }
                else if (Pci.Success)
                {
                    Found = Vga_Has(VID, DID);
                }
                else
                {
                    Found = InvkGvHidDriver.GetDeviceList(new GVHID_INFO(VID, DID, 0)) != null;
                }
                if (Found)
                {
                    Found_IDs.Add(Key);
                    Class_Name = VGA_Class_Name;
                }
            }
            return Found;
        }

        /// <summary>
        /// The card list is read from the driver library once; cards are not hot-plugged.
        /// </summary>
        private static bool Vga_Has(ushort VID, ushort DID)
        {
            if (Vga_Info == null)
            {
                GVDISP_VGA_INFO Info = new GVDISP_VGA_INFO();
                Info.alloc();
                InvkGvDisplay.GvInitDispLib();
                try
                {
                    InvkGvDisplay.GvGetVgaInfo(ref Info);
                }
                finally
                {
                    InvkGvDisplay.GvFreeDispLib();
                }
                Vga_Info = Info;
            }
            GVDISP_VGA_INFO Cards = Vga_Info.Value;
            for (int i = 0; i < Cards.nNumCards && i < Cards.wVIDs.Length; i++)
            {
                if (Cards.wVIDs[i] == VID && Cards.wDIDs[i] == DID)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
