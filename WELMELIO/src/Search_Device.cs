/*
 * Builds a list of system devices from two sources: entries made from SMBIOS tables plus a
 * chassis-type entry, then the devices returned by SetupAPI enumeration. Search_All_Devices resets
 * Devices_List, adds the SMBIOS entries, drops any without a hardware ID, and then appends each
 * SetupAPI device whose hardware ID is not contained in one already listed. The parsed SMBIOS data
 * and the chassis entry are kept in fields, so later searches reuse them instead of reading again.
 * The save methods write the current list to text or JSON files in the working directory,
 * replacing any earlier file, and DataComparer treats devices with equal HARDWAREID as equal.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using LorroRen;
using GCC_Main_COMM_Fun;

namespace WELMELIO
{
    /// <summary>
    /// Equality rests on HARDWAREID alone, so two devices with different descriptions but the same
    /// ID count as one.
    /// </summary>
    public class DataComparer : IEqualityComparer<System_Device_Class>
    {
        /// <summary>
        /// Uses string ==, which is ordinal and case-sensitive, so "USB\X" and "usb\x" are
        /// different devices.
        /// </summary>
        public bool Equals(System_Device_Class x, System_Device_Class y)
        {
            return x.HARDWAREID == y.HARDWAREID;
        }
        /// <summary>
        /// A null object and a null HARDWAREID both hash to 0, which stays consistent with Equals,
        /// where two null IDs compare equal.
        /// </summary>
        public int GetHashCode(System_Device_Class obj)
        {
            if (obj == null)
                return 0;

            if (obj.HARDWAREID != null)
                return obj.HARDWAREID.GetHashCode();

            return 0;
        }
    }
    public class Search_Device_Class
    {
        private List<String> Device_ID_List = new List<string>() { "USB", "SCSI", "MONITOR", "HID", "ACPI", "PCI" };
        /// <summary>
        /// Null until Search_All_Devices runs; each search replaces it with a new list, and the
        /// save methods read whatever it holds.
        /// </summary>
        public List<System_Device_Class> Devices_List;
        /// <summary>
        /// Filled and parsed on the first SMBIOS read, then reused by every later search on this
        /// instance.
        /// </summary>
        private SMBIOSdata smbios = null;
        /// <summary>
        /// Built once by GetSystemChassisTypes; the same object is added to the list on every
        /// search.
        /// </summary>
        private System_Device_Class ChassisTypes;

        /// <summary>
        /// Asks for display devices by index from 0 upward until EnumDisplayDevices returns false,
        /// and prints each one to the console.
        /// </summary>
        public void Search_Display()
        {
            WIN32_LIB.DISPLAY_DEVICE DisplayDevice = new WIN32_LIB.DISPLAY_DEVICE();
            // The API reads cb to learn the struct size, so it must be set before the first call.
            DisplayDevice.cb = Marshal.SizeOf(DisplayDevice);
            try
            {
                for (uint i = 0; WIN32_LIB.EnumDisplayDevices(null, i, ref DisplayDevice, 0); i++)
                {
                    Console.WriteLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5}", i, DisplayDevice.DeviceName, DisplayDevice.DeviceString, DisplayDevice.StateFlags, DisplayDevice.DeviceID, DisplayDevice.DeviceKey));
                    // Set again before the next call so every call in the loop sees the size.
                    DisplayDevice.cb = Marshal.SizeOf(DisplayDevice);
                }            
            }
            catch (Exception e)
            {
                // An exception ends the loop; lines printed before it stay on the console.
                Console.WriteLine(string.Format("{0}", e.ToString()));
            }
        }
        
        public void Search_All_Devices()
        {            
            Devices_List = new List<System_Device_Class>();
            Get_Device_From_SMBIOS();
            // A failed SMBIOS or chassis entry has no hardware ID and is not listed.
            Devices_List.RemoveAll(X => X.HARDWAREID == null);
            // Runs after the removal because its duplicate check calls IndexOf on every listed
            // HARDWAREID, which would throw on a null one and end the enumeration through its
            // catch.
            Get_Device_From_Setup_Di();            
        }

        /// <summary>
        /// Adds five entries in a fixed order: the chassis entry, then four GetSMBIOSTableInfo
        /// results with codes 0 to 3. An exception is logged and skips the remaining adds, so the
        /// list may hold fewer than five.
        /// </summary>
        private void Get_Device_From_SMBIOS()
        {
            try
            {
                // Only the first call reads the raw data from the local machine and parses the
                // tables.
                if (smbios == null)
                {
                    smbios = new SMBIOSdata();
                    smbios.GetRawData("localhost");                    
                    smbios.GetTables();
                }
                Devices_List.Add(GetSystemChassisTypes(smbios.p_oSMBIOStables[1]));
                Devices_List.Add(smbios.GetSMBIOSTableInfo(smbios.p_oSMBIOStables[0], 0));
                Devices_List.Add(smbios.GetSMBIOSTableInfo(smbios.p_oSMBIOStables[1], 1));
                Devices_List.Add(smbios.GetSMBIOSTableInfo(smbios.p_oSMBIOStables[2], 2));
                Devices_List.Add(smbios.GetSMBIOSTableInfo(smbios.p_oSMBIOStables[1], 3));
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
            }
        }

        /// <summary>
        /// Walks the device set by index from 0. For each device it reads eight registry properties
        /// into one shared buffer, and a field is set only when its read succeeds, so it otherwise
        /// keeps its default value.
        /// </summary>
        private void Get_Device_From_Setup_Di()
        {            
            uint RegType;
            uint RequiredSize;
            // 2048 bytes per property read; a longer value makes that read fail, and its field
            // stays unset.
            int bufferSize = 0x800;            
            uint nDevice = 0;
            bool isSuccess = true;
            IntPtr pBuf = IntPtr.Zero;
            IntPtr handle_IntPtr = IntPtr.Zero;
            try
            {
                // Opens a device information set across all classes with the flags shown. The
                // handle is released by SetupDiDestroyDeviceInfoList once enumeration ends or
                // fails.
                handle_IntPtr = WIN32_LIB.SetupDiGetClassDevs(IntPtr.Zero, null, IntPtr.Zero, 0x00000002 | 0x00000004);
                WIN32_LIB.SP_DEVINFO_DATA DeviceInfoData = new WIN32_LIB.SP_DEVINFO_DATA();
                // SetupDiEnumDeviceInfo accepts the struct only with cbSize set to its size.
                DeviceInfoData.cbSize = (uint)Marshal.SizeOf(DeviceInfoData);
                while (isSuccess)
                {                    
                    // The first false return ends the loop, whether the list is exhausted or the
                    // call failed.
                    isSuccess = WIN32_LIB.SetupDiEnumDeviceInfo(handle_IntPtr, nDevice, ref DeviceInfoData);                    
                    if (isSuccess)
                    {
                        System_Device_Class Temp_Device = new System_Device_Class();
                        // A new buffer for each device, freed once all of its properties have been
                        // read.
                        pBuf = Marshal.AllocHGlobal(bufferSize);
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_CLASS, out RegType, pBuf, (uint)bufferSize, out RequiredSize)) 
                        { Temp_Device.CLASS = Get_String_From_Ptr(pBuf); }                        
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_DEVICEDESC, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.DEVICEDESC = Get_String_From_Ptr(pBuf); }
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_DRIVER, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.DRIVER = Get_String_From_Ptr(pBuf); }
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_FRIENDLYNAME, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.FRIENDLYNAME = Get_String_From_Ptr(pBuf); }
                        // Get_String_From_Ptr stops at the first null character, so for a
                        // multi-string value only the first ID is kept.
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_HARDWAREID, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        {
                            Temp_Device.HARDWAREID = Get_String_From_Ptr(pBuf);
                            // Every underscore is removed from IDs that contain "SCSI", so
                            // "SCSI\Disk_ABC" becomes "SCSI\DiskABC". This form is stored and used
                            // in the duplicate check.
                            if(Temp_Device.HARDWAREID.IndexOf("SCSI") != -1) { Temp_Device.HARDWAREID = Temp_Device.HARDWAREID.Replace("_", ""); }
                        }
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_LOCATION_INFORMATION, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.LOCATION_INFORMATION = Get_String_From_Ptr(pBuf); }
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_LOCATION_PATHS, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.LOCATION_PATHS = Get_String_From_Ptr(pBuf); }
                        if (WIN32_LIB.SetupDiGetDeviceRegistryProperty(handle_IntPtr, ref DeviceInfoData, 
                            (uint)WIN32_LIB.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_MFG, out RegType, pBuf, (uint)bufferSize, out RequiredSize))
                        { Temp_Device.MFG = Get_String_From_Ptr(pBuf); }
                        // A device is skipped if its HARDWAREID is a substring of any ID already
                        // listed, not only an exact match. For example, with "USB\VID_1&PID_2"
                        // already listed, a new "USB\VID_1" is dropped. The SMBIOS entries are
                        // added first, so they also take part in this check. A device without a
                        // hardware ID is not listed.
                        int FindIndex = (Temp_Device.HARDWAREID == null) ? 0 : Devices_List.FindIndex(X => X.HARDWAREID.IndexOf(Temp_Device.HARDWAREID) != -1);
                        // -1 means no listed ID contains this one; a null ID was set to 0 above,
                        // so it is never added.
                        if (FindIndex == -1)
                        {
                            Devices_List.Add(Temp_Device);
                        }                        
                        Marshal.FreeHGlobal(pBuf);
                        // Zeroed so that the finally block does not free the same buffer a second
                        // time.
                        pBuf = IntPtr.Zero;
                    }
                    nDevice++;
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
            }
            finally
            {
                // Also after a failure: FreeHGlobal does nothing for IntPtr.Zero, so only a buffer
                // left by the failure is freed.
                Marshal.FreeHGlobal(pBuf);
                if (handle_IntPtr != IntPtr.Zero) { WIN32_LIB.SetupDiDestroyDeviceInfoList(handle_IntPtr); }
            }
        }

        /// <summary>
        /// Builds the chassis entry once and returns the cached object on later calls, whatever
        /// table is passed. The HARDWAREID has the form "ChassisType\&lt;string&gt;\&lt;value&gt;".
        /// </summary>
        private System_Device_Class GetSystemChassisTypes(SMBIOStable table)
        {
            int ChassisTypesValue = 0;
            if(ChassisTypes == null)
            {
                ChassisTypes = new System_Device_Class();
                ChassisTypes.CLASS = "SMBIOS";
                ChassisTypes.MFG = "NORRANO";
                ChassisTypes.DEVICEDESC = "ChassisType information";
                try
                {	//wql Win32_SystemEnclosure
                    // If WMI or the string lookup throws, the error is logged and HARDWAREID stays
                    // null. The entry is then removed from each search, and because the object is
                    // cached, it is never retried.
                    ManagementClass mc = new ManagementClass("Win32_SystemEnclosure");                                                         
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        // Only the first element of the ChassisTypes array is used. Each enclosure
                        // instance overwrites the ID, so the last instance wins.
                        ChassisTypesValue = ((UInt16[])(mo["ChassisTypes"]))[0];
                        if (ChassisTypesValue == 3)
                        {
                            // Byte 0x4 of the formatted section is a 1-based index into
                            // p_sStrings. A byte of 2 with value 3 gives "ChassisType\" +
                            // p_sStrings[1] + "\3".
                            ChassisTypes.HARDWAREID = "ChassisType\\" + table.p_sStrings[(table.p_bFormattedSection[0x4]) - 1] + "\\" + ChassisTypesValue.ToString();
                            mo.Dispose();
                        }
                        else
                        {
                            ChassisTypes.HARDWAREID = "ChassisType\\" + table.p_sStrings[(table.p_bFormattedSection[0x4]) - 1] + "\\" + ChassisTypesValue.ToString();
                            mo.Dispose();
                        }
                    }
                    mc.Dispose();                                 
                }
                catch (Exception e)
                {
                    Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
                }
            }
            return ChassisTypes;
        }        

        /// <summary>
        /// A null result and an exception both become "N/A", so a property that was read never
        /// leaves a null field.
        /// </summary>
        private String Get_String_From_Ptr(IntPtr ptrBuf)
        {
            string Result;
            try
            {
                Result = Marshal.PtrToStringAuto(ptrBuf);
                if(Result == null) { Result = "N/A"; }
            }
            catch(Exception e) 
            {
                Result = "N/A";
                Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
            }
            return Result;
        }        

        /// <summary>
        /// Deletes any old Device_List.txt in the working directory, then appends one UTF-8 block
        /// of CRLF-ended lines per device, followed by a separator line.
        /// </summary>
        private void Save_to_File()
        {
            try
            {
                if (System.IO.File.Exists("Device_List.txt"))
                {
                    System.IO.File.Delete("Device_List.txt");
                }
                foreach (System_Device_Class Device_Item in Devices_List)
                {
                    string LogStr = "";
                    LogStr += "CLASS:" + Device_Item.CLASS.ToString() + "\r\n";
                    LogStr += "DEVICEDESC:" + Device_Item.DEVICEDESC.ToString() + "\r\n";
                    LogStr += "DRIVER:" + Device_Item.DRIVER.ToString() + "\r\n";
                    LogStr += "FRIENDLYNAME:" + Device_Item.FRIENDLYNAME.ToString() + "\r\n";
                    LogStr += "HARDWAREID:" + Device_Item.HARDWAREID.ToString() + "\r\n";
                    LogStr += "LOCATION_INFORMATION:" + Device_Item.LOCATION_INFORMATION.ToString() + "\r\n";
                    LogStr += "LOCATION_PATHS:" + Device_Item.LOCATION_PATHS.ToString() + "\r\n";
                    LogStr += "MFG:" + Device_Item.MFG.ToString() + "\r\n";
                    LogStr += "================================================================================\r\n";
                    // AppendAllText creates the file on the first append and opens and closes it
                    // on each call. An exception ends the loop, leaving the blocks already
                    // written.
                    System.IO.File.AppendAllText("Device_List.txt", LogStr, Encoding.UTF8);
                }                
            }
            catch(Exception e)
            {
                Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
            }
        }
        /// <summary>
        /// Same pattern as Save_to_File, but writes one JSON string per line to
        /// Device_List_Jason.txt.
        /// </summary>
        private void Save_to_Jason()
        {
            try
            {
                if (System.IO.File.Exists("Device_List_Jason.txt"))
                {
                    System.IO.File.Delete("Device_List_Jason.txt");
                }
                foreach (System_Device_Class Device_Item in Devices_List)
                {                    
                    // Json_Fun serializes the device as a System_Device_Class, and the CRLF added
                    // next keeps one device per line.
                    string LogStr = Json_Fun.Get_Json_String(Device_Item, typeof(System_Device_Class));
                    LogStr += "\r\n";
                    System.IO.File.AppendAllText("Device_List_Jason.txt", LogStr, Encoding.UTF8);
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("IXTELIO SW", e.Message);
            }
        }

    }
}
