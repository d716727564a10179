/*
 * Decides which driver and BIOS packages to offer by joining four comma-split tables, held in
 * public lists, with the hardware list, installed versions and a download server. Get_Update_List
 * maps each PCI device to its first matching PCITable row, then to the driver numbers IDtoDriver
 * allows for the running OS, then to a DriverTable row. Get_Ver_string then reads the installed
 * version from the device or the registry, and Set_To_Update_Info builds an item only when the
 * server file has a size and a newer version. The table lists must be filled before any lookup,
 * and every scan starts at row 1, skipping row 0. Many methods swallow exceptions and return null,
 * -1, an empty value or a partial list instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using LorroRen;
using Norrano.DeviceDriver;
using HTTP_LIB;
using Microsoft.Win32;
using GCC_Main_COMM_Fun;
using static MB_Update_Lib.Tool_Fun;


namespace MB_Update_Lib
{
    public class Driver_RAW_Table_Class
    {
        /// <summary>
        /// Driver rows: Get_Driver_Table_Index matches the decimal Num column. Current_Ver,
        /// Driver_Path and Driver_Exe_File build the URL and the offered version, Driver_Ver picks
        /// where the installed version is read, and Driver_Desp_Num links to DriverDesp_RAW.
        /// </summary>
        public List<string[]> DriverTable_RAW;
        /// <summary>
        /// Description rows keyed by a decimal Num column; Get_Driver_Desp returns the Driver_Desp
        /// and Driver_Tip columns of the first match, used as item name and description text.
        /// </summary>
        public List<string[]> DriverDesp_RAW;
        /// <summary>
        /// Rows linking a PCITable Num to a driver number, with one column per OS; a driver is
        /// taken only when the column chosen by Get_Os_Type holds exactly "1".
        /// </summary>
        public List<string[]> IDtoDriver_RAW;
        /// <summary>
        /// PCI match rows: the ispeccase column picks matching by device ID alone (0) or by device
        /// and subsystem IDs, both parsed as hex, and the Num column is what IDtoDriver rows point
        /// to.
        /// </summary>
        public List<string[]> PCITable_RAW;
        /// <summary>
        /// Names fetched, in list order, from the server's Drvdata folder by
        /// Get_Driver_Data_from_Http; a failed download of any one of them stops the refresh.
        /// </summary>
        public List<string> DrvDataBaseFiles = new List<string>() { "DriverDesp.csv", "DriverTable.csv", "IDtoDriver.csv", "PCITable.csv" 
            , "Package-Intel-700.csv", "Package-Intel-600.csv"
        };
        //PCITable_RAW[x][1] = DevID (Hex)
        //PCITable_RAW[x][3] = SubID (Hex)
        private int Pci_Table_Num;
        /// <summary>
        /// Base of every driver, BIOS and Drvdata URL built here; the constructor replaces this
        /// starting value through Get_Test_Http_Addr, so a constructed instance never uses it.
        /// </summary>
        private string Web_Addr = "https://mb.download.vendor.example/FileList/Swhttp/DriverUpd/";

        public Driver_RAW_Table_Class()
        {
            // An exception from the shared download library, or a null address, makes construction
            // fail.
            Get_Test_Http_Addr();
        }
		///////////////////////
		//Special Driver Type//
		///////////////////////

		public UpdateItemInfo Get_Update_Special_List(int iSpecialDriverId,bool isGetFakeInfoFlag = false)
        {
            // Offers a driver by ID without any hardware match: the installed version is the
            // DownloadCenter registry value named after the driver's description, and
            // Set_To_Update_Info decides. When the ID is not in DriverTable, a new default item is
            // returned rather than null; null comes only from a refused offer or an exception.
            int special_driver_table_index = 0;
            UpdateItemInfo updateitems_info = new UpdateItemInfo();
            string[] Driver_Desp = null;
            string current_driver_ver_temp_str = string.Empty;
            string PCI_Ver = string.Empty;

            try
            {
                special_driver_table_index = Get_Driver_Table_Index(iSpecialDriverId);

                if (special_driver_table_index != -1)
                {
                    Driver_Desp = Get_Driver_Desp(special_driver_table_index);
                    current_driver_ver_temp_str = Get_I_Ver_string(Driver_Desp[0], PCI_Ver);
                    updateitems_info = Set_To_Update_Info(special_driver_table_index, current_driver_ver_temp_str, isGetFakeInfoFlag);

                    if (updateitems_info != null)
                    {
                        Log_Fun.Save_to_Log("Get_Update_Special_List OK. DriverID is: ", iSpecialDriverId.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                updateitems_info = null;
                Log_Fun.Save_to_Log("Get_Update_Special_List Exception:", e.Message);
            }

            return updateitems_info;
        }

        /// <summary>
        /// Like Get_Update_Special_List, but the installed version comes from Get_Ver_string, so
        /// the row's Driver_Ver column picks either the PCI version (always empty here) or the
        /// registry value named in package. With the fake flag an item is built whatever the
        /// version. Otherwise only a reading of "N/A", where no value was found, is offered; any
        /// other reading, including the empty PCI version, returns null.
        /// </summary>
        public UpdateItemInfo Get_Update_Special_List_By_Registry(int iSpecialDriverId, PackageInfo package, bool isGetFakeInfoFlag)
        {
            int special_driver_table_index = 0;
            UpdateItemInfo updateitems_info = null;
            string current_driver_ver_temp_str = string.Empty;

            try
            {
                special_driver_table_index = Get_Driver_Table_Index(iSpecialDriverId);
                if (special_driver_table_index == -1)
                {
                    return updateitems_info;
                }

                string PCI_Ver = string.Empty;
                // A null package under the registry source makes Get_Ver_string return an empty
                // string, which is not "N/A", so without the fake flag nothing is offered.
                current_driver_ver_temp_str = Get_Ver_string(special_driver_table_index, package, PCI_Ver);
                updateitems_info = new UpdateItemInfo();

                if (isGetFakeInfoFlag)
                {
                    updateitems_info = Set_To_Update_Info(special_driver_table_index, current_driver_ver_temp_str, isGetFakeInfoFlag);
                    if (updateitems_info != null)
                    {
                        Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
                    }
                    else
                    {
                        updateitems_info = null;
                    }
                }
                else if (special_driver_table_index != -1 && (current_driver_ver_temp_str == "N/A"))
                {
                    updateitems_info = Set_To_Update_Info(special_driver_table_index, current_driver_ver_temp_str, isGetFakeInfoFlag);
                    if (updateitems_info != null)
                    {
                        Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
                    }
                }
                else
                {
                    updateitems_info = null;
                }

            }
            catch (Exception e)
            {
                updateitems_info = null;
                Log_Fun.Save_to_Log("Set_To_Update_Info Exception:", e.Message);
            }

            return updateitems_info;
        }
        /// <summary>
        /// Same decision as Get_Update_Special_List_By_Registry, but the installed version is read
        /// as in Get_Update_Special_List, from the DownloadCenter key by description name; an ID
        /// with no DriverTable row returns null.
        /// </summary>
        public UpdateItemInfo Get_Update_Special_List_By_RegistryEx(int iSpecialDriverId, bool isGetFakeInfoFlag)
        {
            int special_driver_table_index = 0;
            UpdateItemInfo updateitems_info = null;
            string[] Driver_Desp = null;
            string current_driver_ver_temp_str = string.Empty;

            try
            {
                special_driver_table_index = Get_Driver_Table_Index(iSpecialDriverId);

                if (special_driver_table_index == -1)
                {
                    return updateitems_info;
                }

                Driver_Desp = Get_Driver_Desp(special_driver_table_index);
                current_driver_ver_temp_str = Get_I_Ver_string(Driver_Desp[0], null);
                updateitems_info = new UpdateItemInfo();

                if (isGetFakeInfoFlag)
                {
                    updateitems_info = Set_To_Update_Info(special_driver_table_index, current_driver_ver_temp_str, isGetFakeInfoFlag);
                    if (updateitems_info != null)
                    {
                        Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
                    }
                    else
                    {
                        updateitems_info = null;
                    }
                }
                else if (special_driver_table_index != -1 && (current_driver_ver_temp_str == "N/A"))
                {
                    updateitems_info = Set_To_Update_Info(special_driver_table_index, current_driver_ver_temp_str, isGetFakeInfoFlag);
                    if (updateitems_info != null)
                    {
                        Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
                    }
                }
                else
                {
                    updateitems_info = null;
                }

            }
            catch (Exception e)
            {
                updateitems_info = null;
                Log_Fun.Save_to_Log("Set_To_Update_Info Exception:", e.Message);
            }

            return updateitems_info;
        }

        /////////////
        //CPU Check//
        /////////////

        public bool CheckXTUSupport()
        {
            // Returns true when, after the first '-' of processor 0's name, a 'K', or failing that
            // an 'X', appears past the first character. Example: "CPU A5-1234K" leaves "1234K"
            // with 'K' at index 4, so true; "CPU A5-K" puts 'K' at index 0, so false. A name
            // without '-', including the "N/A" fallback, gives false.
            int XModelIndex = 0;
            bool support = false;
            string CPUName = string.Empty;
            string Model_Name = string.Empty;

            CPUName = GetRegistryProcessName();
            XModelIndex = CPUName.IndexOf('-');

            if (XModelIndex < 0)
            {
                return support;
            }

            Model_Name = CPUName.Substring(XModelIndex + 1);
            XModelIndex = Model_Name.IndexOf('K');

            if (XModelIndex > 0)
            {
                support = true;
            }

            if (!support)
            {
                XModelIndex = Model_Name.IndexOf('X');

                if (XModelIndex > 0)
                {
                    support = true;
                }

            }
            return support;
        }

        /// <summary>
        /// Returns true at the first present device that matches an array row and also has a
        /// PCITable row accepting that row's device and subsystem pair through Get_PCI_Table_ID.
        /// Any exception is logged and gives false.
        /// </summary>
        public bool Check_RealtekLan_List(List<PCI_Device_Info> HW_Devices)
        {
            bool Check_Realtek_Lan = false;
            // Each row holds a device ID, a subsystem ID and a revision. Row 0 matches a present
            // device by device ID alone, and its zero subsystem ID works only against PCITable
            // rows with ispeccase 0. Row 1 needs both the device ID and revision 0x16.
            int[,] RealtekLanArrary = { { unchecked((int)0x812510EC), 0x00000000, 0x00000000 }, { unchecked((int)0x816810EC), unchecked((int)0xE0001458), 0x16 } };
            try
            {
                for (int i = 0; i < RealtekLanArrary.Length / 2; i++)
                {
                    foreach (var item in HW_Devices)
                    {
                        if ((i == 0 && item.DevID == RealtekLanArrary[i, 0]
                            || (i == 1) && (item.DevID == RealtekLanArrary[i, 0]) && (item.RevID == RealtekLanArrary[i, 2])
                            ))
                        {
                            for (int PCI_Table = 1; PCI_Table < PCITable_RAW.Count; PCI_Table++)
                            {
                                // Writes the shared Pci_Table_Num field, which
                                // Check_RAIDXpert_List and Get_Update_List also overwrite; only
                                // the value just returned is read.
                                Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[PCI_Table], RealtekLanArrary[i, 0], RealtekLanArrary[i, 1]);
                                if (Pci_Table_Num != -1)
                                {
                                    Check_Realtek_Lan = true;
                                    return Check_Realtek_Lan;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Check_RealtekLan_List Exception:", e.Message);
            }

            return Check_Realtek_Lan;
        }

        /// <summary>
        /// Returns true when a present device has both the listed device and subsystem IDs and
        /// PCITable has a row matching that same pair; with one array row, Length 2 / 2 makes the
        /// outer loop run once.
        /// </summary>
        public bool Check_RAIDXpert_List(List<PCI_Device_Info> HW_Devices)
        {
            bool bRAIDXpertInstalled = false;
            int[,] RAIDXpertArray = { { 0x43BD1022, 0x10621B21 } };   //DevId =  0x43BD1022  SubId = 0x10621B21

            try
            {
                for (int i = 0; i < RAIDXpertArray.Length / 2; i++)
                {
                    foreach (var item in HW_Devices)
                    {
                        if (item.DevID == RAIDXpertArray[i, 0] && item.SubID == RAIDXpertArray[i, 1])
                        {
                            for (int PCI_Table = 1; PCI_Table < PCITable_RAW.Count; PCI_Table++)
                            {
                                Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[PCI_Table], RAIDXpertArray[i, 0], RAIDXpertArray[i, 1]);

                                if (Pci_Table_Num != -1)
                                {
                                    bRAIDXpertInstalled = true;
                                    return bRAIDXpertInstalled;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Check_RAIDXpert_List Exception:", e.Message);
            }

            return bRAIDXpertInstalled;
        }

        /// <summary>
        /// For each device, takes the first PCITable row that matches, and that row's Num gives the
        /// driver numbers allowed for this OS. Each driver number found in DriverTable is paired
        /// with a clone of the first packageInfos entry having the same DriverID, then read for its
        /// installed version and passed to Set_To_Update_Info. Items are not deduplicated, so two
        /// devices mapped to one driver give two items. An exception ends the scan, but the items
        /// collected so far are returned.
        /// </summary>
        public List<UpdateItemInfo> Get_Update_List(List<PCI_Device_Info> HW_Devices, List<PackageInfo> packageInfos, bool isGetFakeInfoFlag = false)
        {
            var ItemInfos_Array = new List<UpdateItemInfo>();
            var temp_package_info = new PackageInfo();
            try
            {
                for (int hw_index = 0; hw_index < HW_Devices.Count; hw_index++)
                {
                    for (int PCI_Table = 1; PCI_Table < PCITable_RAW.Count; PCI_Table++)
                    {
                        Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[PCI_Table], HW_Devices[hw_index].DevID, HW_Devices[hw_index].SubID);
                        if (Pci_Table_Num != -1)
                        {
                            foreach (var driverId in Get_ID_To_Driver_Driver_Num(Pci_Table_Num))
                            {
                                int temp_driver_table_ID = Get_Driver_Table_Index(driverId);

                                if (temp_driver_table_ID != -1)
                                {
                                    string current_driver_Ver_Sring = string.Empty;
                                    UpdateItemInfo current_Item = null;

                                    // A driver with no package row gets an empty one, not the previous driver's.
                                    temp_package_info = new PackageInfo();
                                    foreach (var item in packageInfos)
                                    {
                                        if (item.DriverID == driverId)
                                        {
                                            temp_package_info = (PackageInfo)item.Clone();
                                            break;
                                        }
                                    }

                                    // The device's PCI_ver is used when the Driver_Ver column
                                    // selects the device, or when the package names neither a
                                    // registry path nor a value name.
                                    current_driver_Ver_Sring = Get_Ver_string(temp_driver_table_ID, temp_package_info, HW_Devices[hw_index].PCI_ver);
                                    current_Item = Set_To_Update_Info(temp_driver_table_ID, current_driver_Ver_Sring, isGetFakeInfoFlag);

                                    if (current_Item != null)
                                    {
                                        ItemInfos_Array.Add(current_Item);
                                        Log_Fun.Save_to_Log("Get_Driver_Table_Index OK", PCITable_RAW[PCI_Table][(int)PCITable_Index_enum.VendorDeviceID] + PCITable_RAW[PCI_Table][(int)PCITable_Index_enum.ispeccase]);
                                    }
                                }
                                else
                                {
                                    // Formats both IDs as lower-case hex without padding; for
                                    // example, 0x43BD1022 and 0x10621B21 give 43bd1022:10621b21.
                                    string device_id = String.Format("{0:x}:{1:x}", HW_Devices[hw_index].DevID, HW_Devices[hw_index].SubID);
                                    Log_Fun.Save_to_Log("Get_Driver_Table_Index Fail", device_id + ":" + PCITable_RAW[PCI_Table][(int)PCITable_Index_enum.VendorDeviceID] + PCITable_RAW[PCI_Table][(int)PCITable_Index_enum.ispeccase]);
                                }
                            }
                            // Stops at the first matching PCITable row even when it produced no
                            // item, so a later row that would also match this device is never
                            // tried.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Get_Update_List Exception:", e.Message);
            }

            return ItemInfos_Array;
        }


        private UpdateItemInfo Set_To_Update_Info(int Driver_Table_index, string szCurrVersion, bool isGetFakeInfoFlag)
        {
            UpdateItemInfo NewItem = new UpdateItemInfo();
            // Defaults shared by every driver item; Status is replaced below once the item is
            // kept.
            NewItem.GroupName = UpdateGroup.HARDWARE;
            NewItem.isSelected = true;
            NewItem.ItemType = UpdateType.AutoInstall;
            NewItem.Product = Category_ID_Enum.BDR;
            NewItem.RequireRestart = false;
            NewItem.Status = new StatusInfo();

            string[] Driver_Desp = Get_Driver_Desp(Driver_Table_index);
            string Driver_URL = Get_Driver_Url(Driver_Table_index);
            // A network request is made for every candidate driver, including ones refused
            // afterwards.
            int Driver_Size = Get_File_Size(Driver_URL);
            string Driver_Ver = szCurrVersion;
            string Driver_WVer = DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Current_Ver];
            if (isGetFakeInfoFlag)
            {
                if (Driver_Ver.Equals("0.0.0.0"))
                {
                    Driver_Ver = "N/A";
                }
                NewItem.FileSize = Get_Size_Str(Driver_Size);
                NewItem.ItemDescription = new DetailInformation
                {
                    Category = UpdateType.AutoInstall,
                    ProductType = Category_ID_Enum.BDR,
                    Descriptions = Driver_Desp[1],
                    Version = DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Current_Ver],
                    ReleasedDate = "",
                    FileSize = NewItem.FileSize
                };
                NewItem.Status = new StatusInfo
                {
                    StatusMsg = SetupStatus.Downloading,
                    ProgressValue = 0
                };
                NewItem.Name = Driver_Desp[0];
                NewItem.Version = Driver_Ver;
                NewItem.NewVersion = Driver_WVer;
                NewItem.Link = Driver_URL;
                Log_Fun.Save_to_Log("Set_To_Update_Info OK URL", Driver_URL);
            }
            else
            {
                if (Driver_Size != 0 && Check_Version(Driver_WVer, Driver_Ver))
                {
                    NewItem.FileSize = Get_Size_Str(Driver_Size);
                    NewItem.ItemDescription = new DetailInformation
                    {
                        Category = UpdateType.AutoInstall,
                        ProductType = Category_ID_Enum.BDR,
                        Descriptions = Driver_Desp[1],
                        Version = DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Current_Ver],
                        ReleasedDate = "",
                        FileSize = NewItem.FileSize
                    };
                    NewItem.Status = new StatusInfo
                    {
                        StatusMsg = SetupStatus.Downloading,
                        ProgressValue = 0
                    };
                    NewItem.Name = Driver_Desp[0];
                    NewItem.Version = Driver_Ver;
                    NewItem.NewVersion = Driver_WVer;
                    NewItem.Link = Driver_URL;
                    Log_Fun.Save_to_Log("Set_To_Update_Info OK URL", Driver_URL);
                }
                else
                {
                    NewItem = null;
                    Log_Fun.Save_to_Log("Set_To_Update_Info Fail URL", Driver_URL + " Current Ver:" + Driver_Ver + " File_Size:" + Driver_Size);
                }
            }
            return NewItem;
        }

        /// <summary>
        /// Looks up the value named Desp under the DownloadCenter\Sub key in the 32-bit registry
        /// view; a missing key or value gives "N/A". A non-string value throws on the cast, and the
        /// swallowed exception leaves "N/A".
        /// </summary>
        private string Get_I_Ver_string(string Desp, string PCI_Ver)
        {
            string str = "N/A";

            try
            {
                using (RegistryKey bKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (RegistryKey rKey = bKey.OpenSubKey("SOFTWARE\\DownloadCenter\\Sub"))
                {
                    if (rKey != null)
                    {
                        str = (string)rKey.GetValue(Desp, "N/A");
                    }
                }
            }
            catch(Exception) { }

            return str;
        }

        /// <summary>
        /// 獲取目前驅動版本
        /// </summary>
        /// <param name="DriverNumIndex">驅動 Table 編號</param>
        /// <param name="packageInfo">驅動套件資訊</param>
        /// <param name="PCI_Ver">PCI裝置版本</param>
        /// <returns></returns>
        private string Get_Ver_string(int DriverNumIndex, PackageInfo packageInfo, string PCI_Ver)
        {
            var verInDB = DriverVer_Index_enum.Check_Unknow;
            string str = string.Empty;
            string regPath = string.Empty;
            string regKeyName = string.Empty;
            RegistryView regView = RegistryView.Default;

            try
            {
                verInDB = Get_DriverVerIndex(DriverNumIndex);

                if (verInDB == DriverVer_Index_enum.Check_PCI_Device)
                {
                    str = PCI_Ver;
                }
                else if (verInDB == DriverVer_Index_enum.Check_REG_Key)
                {
                    regView = packageInfo.RegistryKeyView;
                    regPath = packageInfo.RegistryKeyPath;
                    regKeyName = packageInfo.RegistryKeyName;
                    if (string.IsNullOrEmpty(regPath) && string.IsNullOrEmpty(regKeyName))
                    {
                        str = PCI_Ver;
                    }

                    if (!string.IsNullOrEmpty(regPath) && !string.IsNullOrEmpty(regKeyName))
                    {
                        str = GetRegistryVersion(regView, regPath, regKeyName);
                    }
                }
                else
                {
                    str = PCI_Ver;
                }
            }
            catch (Exception)
            {
                // A null package or a registry failure ends here with an empty string.
                str = string.Empty;
            }
            return str;
        }

        /// <summary>
        /// 讀取登錄檔中的版本
        /// </summary>
        /// <returns></returns>
        private String GetRegistryVersion(RegistryView registryView, string regPath, string regKeyName)
        {
            // Reads a string value from the chosen view of HKLM, giving "N/A" when the key or
            // value is missing. There is no try here, so access errors and non-string values throw
            // to Get_Ver_string, which turns them into an empty string.
            string str = string.Empty;
            str = "N/A";
            using (RegistryKey bKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey rKey = bKey.OpenSubKey(regPath))
            {
                if (rKey != null)
                {
                    str = (string)rKey.GetValue(regKeyName, "N/A");
                }
            }
            return str;
        }

        private String GetRegistryProcessName()
        {
            // Returns processor 0's name from the hardware description key, or "N/A"; exceptions
            // reach CheckXTUSupport, which does not catch them.
            string str = string.Empty;
            str = "N/A";
            using (RegistryKey bKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (RegistryKey rKey = bKey.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0"))
            {
                if (rKey != null)
                {
                    str = (string)rKey.GetValue("ProcessorNameString", "N/A");
                }
            }
            return str;
        }

        //===========Use CC split Version String===============//
        private bool Check_Version(string NVERSION, string CVERSION)
        {
            bool isNewVer = false;

            try
            {
                string[] nVersionArray = NVERSION.Split('.');
                string[] cVersionArray = CVERSION.Split('.');
                int n, c;
                System.Version _uVerion, _cVerion;
                int n1 = 0;
                int n2 = 0;
                int n3 = 0;
                int n4 = 0;
                int c1 = 0;
                int c2 = 0;
                int c3 = 0;
                int c4 = 0;

                if (CVERSION.CompareTo("N/A") == 0)
                {
                    isNewVer = true;
                    return isNewVer;
                }

                if (nVersionArray.Length != cVersionArray.Length)//ver length not same
                {
                    if (CVERSION.CompareTo("N/A") == 0)
                    {
                        isNewVer = true;
                    }
                    else
                    {
                        isNewVer = false;
                    }
                }
                else
                {
                    for (int i = 0; i < nVersionArray.Length; i++)
                    {
                        if (int.TryParse(nVersionArray[i], out n) && int.TryParse(cVersionArray[i], out c))
                        {
                            switch (i)
                            {
                                case 0:
                                    n1 = n;
                                    c1 = c;
                                    break;
                                case 1:
                                    n2 = n;
                                    c2 = c;
                                    break;
                                case 2:
                                    n3 = n;
                                    c3 = c;
                                    break;
                                case 3:
                                    n4 = n;
                                    c4 = c;
                                    break;
                            }

                        }
                    }
                    // A negative part parsed from text such as "-1" makes the Version constructor
                    // throw, and the HResult check below then decides the result.
                    _uVerion = new System.Version(n1, n2, n3, n4);
                    _cVerion = new System.Version(c1, c2, c3, c4);
                    if (_uVerion.CompareTo(_cVerion) > 0)
                    {
                        isNewVer = true;
                    }
                }
            }
            catch (Exception e)
            {
                //Invalid System.Version parameter.
                if (e.HResult == (-2146233033))
                {
                    // Only an exception carrying this HResult counts as newer; any other
                    // exception, such as a null argument, leaves false.
                    isNewVer = true;
                }
            }
            return isNewVer;
        }

        private bool Check_VersionEx(string NVERSION, string CVERSION)
        {
            bool isNewVer = false;
            int result = 0;
            int result1 = 0;

            if (CVERSION.CompareTo("N/A") == 0)
            {
                isNewVer = true;
                return isNewVer;
            }

            try
            {
                var ver0 = new Version(NVERSION);
                var ver1 = new Version(CVERSION);
                result = ver0.CompareTo(ver1);
                result1 = ver0.CompareTo((object)ver1);
                Show("Version:  ", ver0, ver1, result, result1);
                if (result == result1)
                {
                    if (result < 0)
                    {
                        isNewVer = true;
                    }
                    else
                    {
                        isNewVer = false;
                    }
                }

            }
            catch (Exception e)
            {
                //Invalid System.Version parameter.
                if (e.HResult == (-2146233033))
                {
                    isNewVer = true;
                }
            }

            return isNewVer;
        }

        private void Show(string caption, object var1, object var2, int resultGeneric, int resultNonGeneric)
        {
            Console.Write(caption);
            if (resultGeneric != resultNonGeneric)
                return;
            if (resultGeneric < 0)
                return;
            return;
        }


        //===========Use CC split Version String===============//


        private string Get_Driver_Url(int Driver_Table_index)

        {
            // Builds Web_Addr + Driver_Path + Num + "_" + Current_Ver + "_" + Driver_Exe_File,
            // turning backslashes into slashes and upper-casing everything after Web_Addr.
            // Example: "Lan\", "12", "1.0" and "setup.exe" give "LAN/12_1.0_SETUP.EXE". A missing
            // row or column returns an empty string.
            string TempUrl = "";
            try
            {
                string strTemp = DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Driver_Path];
                strTemp += DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Num];
                strTemp += "_";
                strTemp += DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Current_Ver];
                strTemp += "_";
                strTemp += DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Driver_Exe_File];
                strTemp = strTemp.Replace(@"\", @"/");
                strTemp = strTemp.ToUpper();
                TempUrl = Web_Addr + strTemp;
            }
            catch(Exception e) 
            {
                Log_Fun.Save_to_Log("Get_Driver_Url", e.Message);
                TempUrl = "";
            }


            return TempUrl;
        }

        private DriverVer_Index_enum Get_DriverVerIndex(int Driver_Table_index)

        {
            // Parses the row's Driver_Ver column as an integer and casts it to
            // DriverVer_Index_enum without a range check; text that does not parse gives 0. A bad
            // row index is caught and gives Check_Unknow.
            DriverVer_Index_enum verInDB = DriverVer_Index_enum.Check_Unknow;
            int iVerInDB = 0;
            try
            {
                int.TryParse(DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Driver_Ver], out iVerInDB);
                verInDB = (DriverVer_Index_enum)iVerInDB;
            }
            catch (Exception e)
            {
                iVerInDB = -1;
                Log_Fun.Save_to_Log("Get_Driver_VerInDB", e.Message);
            }

            return verInDB;
        }


        /// <summary>
        /// Fetches the server's BIOS ver2.ini into LIB\Download\BIOS.ini, where a nonzero return
        /// counts as success, and reads BIOSVer0 from the section named by Part_number, or "F0" if
        /// it is absent. Without the fake flag, an item is added only when the server version sorts
        /// after Version, or Version is "T0d", and the file size is nonzero. With the flag, any
        /// successful ini download adds an item, even at size 0. Failures add nothing and are only
        /// logged.
        /// </summary>
        public void Get_Bois_Update_Item(string Model_name, string Part_number, string Version, ref List<UpdateItemInfo> lstUpdateItems, bool isGetFakeInfoFlag = false)
        {
            try
            {
                StringBuilder bios_rev = new StringBuilder(512);
                string Bios_Ver_Ini = Web_Addr + "BIOS/ver2.ini";
                string Bios_ini = AppDomain.CurrentDomain.BaseDirectory + "LIB\\Download\\BIOS.ini";
                string Bios_File_Url = "";
                string Web_ver = "";
                string mBiosHeader;
                int FSize;

                int iRet = HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Bios_Ver_Ini, Bios_ini);
                if (isGetFakeInfoFlag)
                {
                    if (iRet != 0)
                    {
                        GetPrivateProfileString(Part_number, "BIOSVer0", "F0", bios_rev, 512, Bios_ini);
                        Web_ver = bios_rev.ToString();
                        Bios_File_Url = Web_Addr + "BIOS/" + Part_number + "/" + Part_number + "." + Web_ver;
                        HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Bios_File_Url, out FSize, out mBiosHeader);
                        Set_Bios_Item(Model_name, Version, Web_ver, Bios_File_Url, FSize, ref lstUpdateItems);
                    }
                }
                else
                {
                    if (iRet != 0)
                    {
                        GetPrivateProfileString(Part_number, "BIOSVer0", "F0", bios_rev, 512, Bios_ini);
                        Web_ver = bios_rev.ToString();
                        // Each run of digits is padded to one width, so "F10" comes after "F9".
                        Func<string, string> Padded = Ver => Regex.Replace(Ver, "[0-9]+", Digits => Digits.Value.PadLeft(10, '0'));
                        // Example: "F2b" and "F2a" pad to "F0000000002b" and "F0000000002a", so
                        // the server one sorts later; "T0d" forces an offer whatever the
                        // comparison.
                        if ((Padded(Web_ver).CompareTo(Padded(Version)) > 0) || Version == "T0d")
                        {
                            Bios_File_Url = Web_Addr + "BIOS/" + Part_number + "/" + Part_number + "." + Web_ver;
                            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Bios_File_Url, out FSize, out mBiosHeader);
                            if (FSize != 0)
                            {
                                Set_Bios_Item(Model_name, Version, Web_ver, Bios_File_Url, FSize, ref lstUpdateItems);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Get_Bois_Update_Item Exception:", e.Message);
            }
        }

        /// <summary>
        /// Appends a manual-install, restart-required item to the caller's list. The name and
        /// description show the installed Version, while only NewVersion and Link carry the server
        /// values; a size of 0 shows as "0Byte".
        /// </summary>
        private void Set_Bios_Item(string Model_name, string Version, string Web_ver, string BIOS_File_Url, int Size, ref List<UpdateItemInfo> lstUpdateItems)
        {
            UpdateItemInfo NewItem = new UpdateItemInfo();
            NewItem.GroupName = UpdateGroup.HARDWARE;
            NewItem.isSelected = true;
            NewItem.ItemType = UpdateType.Manual;
            NewItem.Product = Category_ID_Enum.BDR;
            NewItem.RequireRestart = true;
            NewItem.Status = new StatusInfo();

            NewItem.FileSize = Get_Size_Str(Size);
            NewItem.ItemDescription = new DetailInformation
            {
                Category = UpdateType.Manual,
                ProductType = Category_ID_Enum.BDR,
                Descriptions = Model_name,
                Version = Version,
                ReleasedDate = "",
                FileSize = NewItem.FileSize
            };
            NewItem.Status = new StatusInfo
            {
                StatusMsg = SetupStatus.Downloading,
                ProgressValue = 0
            };
            NewItem.Name = Model_name + " " + Version;
            NewItem.Version = Version;
            NewItem.NewVersion = Web_ver;
            NewItem.Link = BIOS_File_Url;

            lstUpdateItems.Add(NewItem);
        }

        private void Get_Test_Http_Addr()
        {
            // Takes the shared download server address and swaps its "LiveUpdate4" text for
            // "DriverUpd"; Replace is case-sensitive, and an address without that text is kept as
            // is.
            this.Web_Addr = GCC_Main_COMM_Fun.Download_Lib_Class.Get_DL_Server_Addr();
            this.Web_Addr = this.Web_Addr.Replace("LiveUpdate4", "DriverUpd");
        }

        ///////////////
        //Http update//
        ///////////////

        /// <summary>
        /// 取得檔案總大小(0=error)。
        /// </summary>
        private int Get_File_Size(string Url)
        {
            // Size comes from a header-only request, and any exception gives 0; outside the fake
            // flag, Set_To_Update_Info refuses a driver whose size is 0.
            int FSize = 0;
            string _mFHeader = "";
            try
            {
                HTTP_LIB.HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Url, out FSize, out _mFHeader);
            }
            catch (Exception)
            {
                FSize = 0;
            }
            return FSize;
        }

        /// <summary>
        /// 根據所傳來的Int值來除以相等的大小然後轉換為string
        /// </summary>
        /// <param name="Size_Byte"> 傳來的Int值</param>
        /// <returns> 根據Int的大小回傳什麼並且當成string </returns>
        private string Get_Size_Str(int Size_Byte)
        {
            // Integer division and strict thresholds mean 1048576 bytes shows "1024KB", 1024 shows
            // "1024Byte" and 1572864 shows "1MB"; negative sizes fall into the Byte case.
            string temp = "";        //內容初始化為空。
            if (Size_Byte > 1048576)
            {
                temp = (Size_Byte / 1048576).ToString() + "MB";      //除以1048576轉換成MB
            }
            else if (Size_Byte > 1024)
            {
                temp = (Size_Byte / 1024).ToString() + "KB";         //除以1024轉換成KB
            }
            else
            {
                temp = Size_Byte.ToString() + "Byte";                //顯示Byte。
            }
            return temp;
        }

        public bool Get_Driver_Data_from_Http(string regVersion, ref string webVersion)
        {
            // Downloads Drvdata/ver2.ini to LIB\Download\Drvdata.ini and reads path in section
            // Info, defaulting to regVersion, as the server data version. Only a value that sorts
            // after regVersion as a string starts fetching every DrvDataBaseFiles entry from that
            // version's folder into LIB\IXTELIO_MB_Update\Drvdata. When all succeed, webVersion is
            // set and true returned.
            StringBuilder sb = null;
            bool isNewVer = false;
            string drvDataIni = string.Empty;
            string newdrvDataPath = string.Empty;
            string newDrvDataVer = string.Empty;
            string httpFilePath = string.Empty;

            try
            {
                sb = new StringBuilder(512);
                string w_Drvdata_ini = this.Web_Addr + "Drvdata/ver2.ini";

                drvDataIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LIB\\Download\\Drvdata.ini");
                newdrvDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LIB\\IXTELIO_MB_Update\\Drvdata");

                if (HTTP_LIB.HTTP_DL_LIB.Get_File_By_HTTP_Request_2(w_Drvdata_ini, drvDataIni) != 0)
                {
                    GetPrivateProfileString("Info", "path", regVersion, sb, 512, drvDataIni);
                    newDrvDataVer = sb.ToString();

                    if (newDrvDataVer.CompareTo(regVersion) > 0)
                    {
                        foreach (string srcFile in DrvDataBaseFiles)
                        {
                            string tarFilePath = string.Empty;

                            httpFilePath = this.Web_Addr + "Drvdata/" + newDrvDataVer + "/" + srcFile;
                            tarFilePath = Path.Combine(newdrvDataPath, srcFile);

                            // A zero return counts as failure and returns false with webVersion
                            // unchanged, although files downloaded before this one stay replaced.
                            if (HTTP_LIB.HTTP_DL_LIB.Get_File_By_HTTP_Request_2(httpFilePath, tarFilePath) == 0)
                            {
                                return isNewVer;
                            }
                        }
                        webVersion = newDrvDataVer;
                        isNewVer = true;
                    }
                }
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Get_Driver_Data_from_Http get Exception =", e.Message);
            }

            return isNewVer;
        }


        ////////////////////
        // BDR Data Table //
        ////////////////////

        /// <summary>
        /// 取得驅動程式描述。
        /// </summary>
        private string[] Get_Driver_Desp(int Driver_Table_index)
        {
            // Finds the first DriverDesp row whose decimal Num equals the row's Driver_Desp_Num
            // and returns its description and tip; both entries stay null when none matches. The
            // DriverTable parse sits outside the try, so a bad index or number throws to the
            // caller, while a bad DriverDesp row only ends the scan.
            string[] TempStr = new string[2];
            int Driver_Desp_ID = Convert.ToInt32(DriverTable_RAW[Driver_Table_index][(int)DriverTable_Index_num.Driver_Desp_Num], 10);
            int Driver_Desp_ID_Compare;
            int i;
            try
            {
                for (i = 1; i < DriverDesp_RAW.Count; i++)
                {
                    Driver_Desp_ID_Compare = Convert.ToInt32(DriverDesp_RAW[i][(int)DriverDesp_Index_enum.Num], 10);
                    if (Driver_Desp_ID == Driver_Desp_ID_Compare)
                    {
                        TempStr[0] = DriverDesp_RAW[i][(int)DriverDesp_Index_enum.Driver_Desp];
                        TempStr[1] = DriverDesp_RAW[i][(int)DriverDesp_Index_enum.Driver_Tip];
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }

            return TempStr;
        }


        /// <summary>
        /// 取得OS欄位編號 win11(3),其他(16)
        /// </summary>
        private int Get_Os_Type()
        {
            // Returns the IDtoDriver column to check: Win1164 when CurrentBuildNumber is 22000 or
            // more, and W1064 below that. For example, "19045" gives W1064 and "22631" gives
            // Win1164. The registry is read only when OSVersion reports 6.2 or later. Otherwise,
            // or when the key is absent, ProductName is missing (ToString throws) or the build
            // does not parse, the Win1164 default stays.
            int OS_Type_Num = (int)IDtoDriver_Index_enum.Win1164;
            try
            {
                System.Version version = System.Environment.OSVersion.Version;
                string Product_Name;
                int iReleaseNum = 0;

                if (((version.Major == 6) && (version.Minor >= 2)))//win  8 
                {
                    using (RegistryKey Base_Registry = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    using (RegistryKey OS_Registry = Base_Registry.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
                    {
                        if (OS_Registry != null)
                        {
                            Product_Name = OS_Registry.GetValue("ProductName").ToString();
                            string keyValue = OS_Registry.GetValue("CurrentBuildNumber").ToString();
                            if (int.TryParse(keyValue, out iReleaseNum))
                            {
                                if (iReleaseNum >= 22000)
                                {
                                    OS_Type_Num = (int)IDtoDriver_Index_enum.Win1164;
                                }
                                else
                                {
                                    OS_Type_Num = (int)IDtoDriver_Index_enum.W1064;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {

            }

            return OS_Type_Num;
        }

        /// <summary>
        /// 取得跟PCI_ID所對應驅動的編號
        /// </summary>
        /// <param name="PCI_ID"> 傳入PCI_ID的值 </param>
        /// <returns> 驅動編號 </returns>
        private List<int> Get_ID_To_Driver_Driver_Num(int PCI_ID)
        {
            // Collects, in table order, the Driver_Num of every IDtoDriver row whose ID_num equals
            // PCI_ID and whose current-OS column is "1", keeping duplicates; a row that fails to
            // parse ends the scan and returns what was collected.
            List<int> Driver_Number_Array = new List<int>();
            int Compare_PCI_ID;


            try
            {
                for (int i = 1; i < IDtoDriver_RAW.Count; i++)
                {
                    Compare_PCI_ID = Convert.ToInt32(IDtoDriver_RAW[i][(int)IDtoDriver_Index_enum.ID_num], 10);           //取得Driver_DB_ID裡的PCI的值(int)
                    if (PCI_ID == Compare_PCI_ID)           //如果pci傳來的跟Driver_DB_ID裡的值等於就進行以下動作
                    {
                        // Get_Os_Type reads the registry again for each matching row, and only the
                        // exact text "1" admits the driver, so "1 " or "yes" does not.
                        if (IDtoDriver_RAW[i][Get_Os_Type()].CompareTo("1") == 0)
                        {
                            Driver_Number_Array.Add(Convert.ToInt32(IDtoDriver_RAW[i][(int)IDtoDriver_Index_enum.Driver_Num], 10));
                        }
                        else
                        {
                            Log_Fun.Save_to_Log("Get_ID_To_Driver_Driver_Num", "Check OS Fail" + IDtoDriver_RAW[i][(int)IDtoDriver_Index_enum.Num]);
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
            return Driver_Number_Array;
        }

        /// <summary>
        /// 程式驅動編號找驅動列表
        /// </summary>
        /// <param name="Driver_ID"></param>
        /// <returns></returns>
        private int Get_Driver_Table_Index(int Driver_ID)
        {
            // Returns the index of the first DriverTable row from 1 whose decimal Num equals
            // Driver_ID, else -1. A row whose Num fails to parse stops the scan, so any match
            // after it returns -1.
            int iDriverID;
            int Driver_Table_index = -1;
            try
            {

                for (int i = 1; i < DriverTable_RAW.Count; i++)
                {
                    iDriverID = Convert.ToInt32(DriverTable_RAW[i][(int)DriverTable_Index_num.Num], 10);
                    if (iDriverID == Driver_ID)
                    {
                        Driver_Table_index = i;
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }

            return Driver_Table_index;
        }

        /// <summary>
        /// 取得驅動列表編號
        /// </summary>
        /// <param name="PCI_RAW"></param>
        /// <returns></returns>
        private int Get_PCI_Table_ID(string[] PCI_RAW, int DevID, int SubID)
        {
            // Returns the row's decimal Num on a match, else -1. With ispeccase 0, only the hex
            // VendorDeviceID must equal DevID; any other value also needs a non-empty hex
            // SubSystemID equal to SubID. Eight hex digits with the top bit set parse to a
            // negative int, so "E0001458" equals unchecked((int)0xE0001458). A malformed field
            // gives -1 for this row only.
            int Pci_ID = -1;
            try
            {
                if (Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.ispeccase], 10) == 0)
                {

                    int iPCI_ID = Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.VendorDeviceID], 16);
                    if (DevID == iPCI_ID)
                    {
                        Pci_ID = Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.Num], 10);
                        return Pci_ID;
                    }
                }
                else
                {
                    int iPCI_ID = Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.VendorDeviceID], 16);
                    if (PCI_RAW[(int)PCITable_Index_enum.SubSystemID].Length != 0)
                    {
                        int iSubID = Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.SubSystemID], 16);
                        if (DevID == iPCI_ID && SubID == iSubID)
                        {
                            Pci_ID = Convert.ToInt32(PCI_RAW[(int)PCITable_Index_enum.Num], 10);
                            return Pci_ID;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return Pci_ID;
        }
    }
}
