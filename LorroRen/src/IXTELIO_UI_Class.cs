/*
 * Delegate types whose signatures match the IGBT_Usercontrol_Interface methods of the same
 * purpose, so a host can bind an implementing control's methods to them; the interface also raises
 * device-plug and UI events carrying Device_Capability_Desp lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

//UI components
namespace LorroRen
{
    
    public delegate void ucSyncDevice(List<Device_Sync_Info> lsDevInfo);
    public delegate void ucSyncUI(UI_Ini_Device_Args_Class DevInfo);
    public delegate bool ucCheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath);
    public delegate void UICulture(String CurrentUICulture);
    public interface IGBT_Usercontrol_Interface
    {
        void SyncUI(UI_Ini_Device_Args_Class DevInfo);
        void SyncDevice(List<Device_Sync_Info> lsDevInfo);
        void SyncRGB(uint uiColor);
        bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath);
        void UICulture(String CurrentUICulture);
        event IXTELIO_Capability_Event_delegate device_Plug_Event;
        List<Device_Capability_Desp> lstEventArgs { get; set; }
        event IXTELIO_Capability_Event_delegate UI_Event;
        /// <summary>
        /// Receives a raw window message number with its wParam and lParam, such as the winMsg
        /// values.
        /// </summary>
        void Message_handler(int message, IntPtr wParam, IntPtr lParam);
        Page Get_Setting_Page();
    }
}
