using System;
using System.Collections.Generic;
using System.Management;
using System.Text;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Reads the raw SMBIOS tables from WMI and splits them into structures.
    /// </summary>
    public class SMBIOSdata
    {
        /// <summary>
        /// The structure table as WMI MSSmBios_RawSMBiosTables.SMBiosData gives it.
        /// </summary>
        public byte[] p_bRawData = new byte[0];
        public List<SMBIOStable> p_oSMBIOStables = new List<SMBIOStable>();

        public void GetRawData(string Computer_Name)
        {
            ManagementScope Scope = new ManagementScope("\\\\" + Computer_Name + "\\root\\WMI");
            using (ManagementObjectSearcher Searcher = new ManagementObjectSearcher(Scope, new ObjectQuery("SELECT SMBiosData FROM MSSmBios_RawSMBiosTables")))
            {
                foreach (ManagementObject Raw_Table in Searcher.Get())
                {
                    p_bRawData = (byte[])Raw_Table["SMBiosData"];
                    Raw_Table.Dispose();
                }
            }
        }

        /// <summary>
        /// Splits p_bRawData into p_oSMBIOStables, in table order, up to the end-of-table
        /// structure (type 127) or the end of the data.
        /// </summary>
        public void GetTables()
        {
            int Offset = 0;
            while (Offset + 4 <= p_bRawData.Length && p_bRawData[Offset] != 127)
            {
                int Length = p_bRawData[Offset + 1];
                if (Length < 4 || Offset + Length > p_bRawData.Length)
                {
                    break;
                }
                SMBIOStable Table = new SMBIOStable();
                Table.p_bFormattedSection = new byte[Length];
                Array.Copy(p_bRawData, Offset, Table.p_bFormattedSection, 0, Length);

                // The string set follows the formatted section: null-terminated strings, ended by
                // one more null (two nulls when there is no string at all).
                List<string> Strings = new List<string>();
                int Index = Offset + Length;
                while (Index < p_bRawData.Length && p_bRawData[Index] != 0)
                {
                    int End = Array.IndexOf(p_bRawData, (byte)0, Index);
                    if (End == -1)
                    {
                        End = p_bRawData.Length;
                    }
                    Strings.Add(Encoding.ASCII.GetString(p_bRawData, Index, End - Index));
                    Index = End + 1;
                }
                Offset = (Strings.Count == 0) ? Index + 2 : Index + 1;
                Table.p_sStrings = Strings.ToArray();
                p_oSMBIOStables.Add(Table);
            }
        }

        /// <summary>
        /// Builds a pseudo-device from one structure. Table_Index says which: 0 BIOS (vendor,
        /// version), 1 system (manufacturer, product), 2 baseboard (manufacturer, product),
        /// 3 system family (manufacturer, family). HARDWAREID is the name and the strings joined
        /// with backslashes, e.g. "BaseBoard\Maker\Board"; it stays null when the structure is too
        /// short.
        /// </summary>
        public System_Device_Class GetSMBIOSTableInfo(SMBIOStable Table, int Table_Index)
        {
            string[] Names = { "BIOS", "System", "BaseBoard", "SystemFamily" };
            int[] Second_Offset = { 0x05, 0x05, 0x05, 0x1A };
            System_Device_Class Device = new System_Device_Class();
            Device.CLASS = "SMBIOS";
            Device.DEVICEDESC = Names[Table_Index] + " information";
            try
            {
                Device.MFG = Get_String(Table, Table.p_bFormattedSection[0x04]);
                Device.HARDWAREID = Names[Table_Index] + "\\" + Device.MFG + "\\" + Get_String(Table, Table.p_bFormattedSection[Second_Offset[Table_Index]]);
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("SMBIOSdata", XE.Message);
            }
            return Device;
        }

        /// <summary>
        /// String number 0, or one past the set, means no string and gives "".
        /// </summary>
        private string Get_String(SMBIOStable Table, int String_Number)
        {
            if (String_Number < 1 || String_Number > Table.p_sStrings.Length)
            {
                return "";
            }
            return Table.p_sStrings[String_Number - 1].Trim();
        }
    }
}
