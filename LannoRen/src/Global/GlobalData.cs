/*
 * Plain property bags for power-on, application, sensor, battery and hardware records, with dates
 * kept as strings. powerOnData1 and PowerOnData differ only in whether sysInfo holds a list or a
 * single SysInfo. coll_data1 types powerOnData as object, so either shape, or any other value,
 * fits there. CloudResult groups aggregate counters with a list of AppInfo rows, and the hardware
 * classes mostly share an id, name and value layout.
 */
using System.Collections.Generic;

namespace LannoRen.Global
{
    public class powerOnData1
    {
        public List<SysInfo> sysInfo { get; set; }
        /// <summary>
        /// Dates are plain strings with no format enforced here, so any parsing and validation is
        /// left to whoever reads them.
        /// </summary>
        public string powerOnDate { get; set; }
        public string udate { get; set; }
    }

    public class PowerOnData
    {
        public SysInfo sysInfo { get; set; }
        public string powerOnDate { get; set; }
        public string udate { get; set; }
    }

    public class coll_data1
    {
        public string augmentedEntityKey { get; set; }
        /// <summary>
        /// Because this is typed as object, the compiler accepts any value, and a reader must check
        /// its runtime type before using it.
        /// </summary>
        public object powerOnData { get; set; }
        public string channelName { get; set; }
    }
    //SysBattery
    public class SysBattery
    {
        /// <summary>
        /// Like every int counter and id in these classes, this is 0 until it is set.
        /// </summary>
        public int criticalCharge { get; set; }
        public string uuId { get; set; }
    }

    //SENSORINFO
    public class COLLECTEDDATA_TEST_01
    {
        /// <summary>
        /// Lists start as null, since no property initializer creates them.
        /// </summary>
        public List<SensorInfo> sensorInfo { get; set; }
        public string collectDate { get; set; }
        public string udate { get; set; }
    }
    //APPLICATIONINFO
    public class COLLECTEDDATA_TEST_02
    {
        public List<AppInfo> applicationInfo { get; set; }
        public string collectDate { get; set; }
        public string udate { get; set; }
    }

    public class AppInfo
    {
        public string uuId { get; set; }
        public string appName { get; set; }
        public int usageCount { get; set; }
        public int setupCount { get; set; }
        public int uninstallCount { get; set; }
        public string updateDate { get; set; }
    }

    public class AppResult
    {
        public string uuId { get; set; }
        public string appName { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
    }

    /// <summary>
    /// Nothing here ties the totals to AppInfoList, so they need not equal sums over its rows.
    /// </summary>
    public class CloudResult
    {
        public int UUIDTotalCount { get; set; }
        public int TotalSetupCount { get; set; }
        public int TotalUsageCount { get; set; }
        public List<AppInfo> AppInfoList { get; set; }
        public int TotalUninstallCount { get; set; }
    }

    public class OS
    {
        public string name { get; set; }
        public string sn { get; set; }
    }

    public class Mac
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Ip has only an id and a value, without the name that the other hardware records carry.
    /// </summary>
    public class Ip
    {
        public int id { get; set; }
        public string value { get; set; }
    }
    public class Cpu
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Gpu
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Ram
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Hdd
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// The record type of PowerOnData.sysInfo and powerOnData1.sysInfo; nothing fills it.
    /// </summary>
    public class SysInfo
    {
    }

    /// <summary>
    /// The record type of COLLECTEDDATA_TEST_01.sensorInfo; nothing fills it.
    /// </summary>
    public class SensorInfo
    {
    }
}
