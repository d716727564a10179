/*
 * Enums for the update list; members have implicit values counting from 0, and StringEnumConverter
 * serializes them by name, so renaming a member changes stored JSON.
 */
namespace LorroRen
{
    #region Update list
    public enum SetupStatus
    {
        Idle,
        Downloading,
        Installing,
        Completed
    }
    public enum UpdateType
    {
        Driver,
        Software,
        Firmware,
        Bios,
        LinuxBios,
        AutoInstall,
        Manual,
        OS_Patch
    }

    public enum UpdateGroup
    {
        Norrano,
        ThirdPartyRgbDevicesExtensions,
        Seltevia,
        Aero,
        Bios,
        HARDWARE
    }
    #endregion
}
