using System;
using System.Runtime.InteropServices;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Asks Windows to send WM_DEVICECHANGE to a window when a USB device arrives or leaves.
    /// </summary>
    public static class UsbNotification
    {
        private const uint DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const uint DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags);

        public static void RegisterUsbDeviceNotification(IntPtr windowHandle)
        {
            Usb_Device_Class.DEV_BROADCAST_DEVICEINTERFACE Filter = new Usb_Device_Class.DEV_BROADCAST_DEVICEINTERFACE();
            Filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            Filter.dbcc_classguid = GUID_DEVINTERFACE_USB_DEVICE;
            Filter.dbcc_name = "";
            Filter.dbcc_size = (uint)Marshal.SizeOf(Filter);
            IntPtr Buffer = Marshal.AllocHGlobal((int)Filter.dbcc_size);
            try
            {
                Marshal.StructureToPtr(Filter, Buffer, false);
                // Windows copies the filter, so the buffer can be freed straight away. The
                // registration lasts as long as the window.
                RegisterDeviceNotification(windowHandle, Buffer, DEVICE_NOTIFY_WINDOW_HANDLE);
            }
            finally
            {
                Marshal.FreeHGlobal(Buffer);
            }
        }
    }
}
