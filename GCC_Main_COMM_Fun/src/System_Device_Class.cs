namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// One device found on this machine: the SetupAPI registry properties of a device, or a
    /// pseudo-device built from SMBIOS.
    /// </summary>
    public class System_Device_Class
    {
        public string CLASS { get; set; }
        public string DEVICEDESC { get; set; }
        public string DRIVER { get; set; }
        public string FRIENDLYNAME { get; set; }
        public string HARDWAREID { get; set; }
        public string LOCATION_INFORMATION { get; set; }
        public string LOCATION_PATHS { get; set; }
        public string MFG { get; set; }
    }
}
