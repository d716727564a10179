namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// One SMBIOS structure: its formatted section (header included, so byte 0 is the type) and
    /// its strings, where string number n is p_sStrings[n - 1].
    /// </summary>
    public class SMBIOStable
    {
        public byte[] p_bFormattedSection;
        public string[] p_sStrings;
    }
}
