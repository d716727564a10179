/*
 * Declares the managed side of a native display-control library: structs laid out for marshaling,
 * and static Cdecl imports that read or set clocks, voltages, fans, power, temperature and
 * activity per GPU index. Callers call a struct's alloc() so its embedded arrays match the
 * declared SizeConst, pass the struct by ref to a Gv* import, and read the fields the native side
 * filled in. Every import returns a UInt32 status that is handed back unchanged. A separate path
 * gets a model name: GetModelnameAndBios builds a path from AssemblyDirectory, runs the executable
 * through exec, and cuts the output at the first '#'.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;

namespace GvLoader
{
    // ------------------ types -------------------

    public struct GVDISP_VGA_INFO
    {
        /// <summary>
        /// Number of cards the native side filled in. The string properties below use it as the
        /// count of strings to extract, so it should be read only after a successful GvGetVgaInfo.
        /// </summary>
        public Int32 nNumCards;

        /// <summary>
        /// Each ByValArray field is marshaled inline with exactly SizeConst elements. C# structs
        /// default to sequential layout, so the field order here must match the native struct;
        /// reordering or resizing any field shifts every later field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public VGA_TYPE[] nCardTypes;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public Int32[] nMemorySizes;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public UInt16[] wVIDs;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public UInt16[] wDIDs;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public UInt16[] wSSIDs;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public UInt16[] wSVIDs;

        /// <summary>
        /// One flat buffer rather than an array of strings; the getter below reads it in 64-char
        /// slots, so 640 chars give 640 / 64 = 10 slots.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public Char[] szDevDescs;

        /// <summary>
        /// Read in 32-char slots by sDrvDates, so 320 chars give 320 / 32 = 10 slots; szDrvVersions
        /// below uses the same layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 320)]
        public Char[] szDrvDates;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 320)]
        public Char[] szDrvVersions;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_CARD_MAXNUM)]
        public GVDISP_VGA_LOC[] stLocs;

        /// <summary>
        /// Must run before the struct is passed to GvGetVgaInfo: a default struct has null arrays,
        /// and the marshaler rejects an embedded array whose length differs from its SizeConst. It
        /// also resets nNumCards to 0, so a reused struct reports no cards until it is refilled.
        /// </summary>
        public void alloc()
        {
            nNumCards = 0;
            nCardTypes = new VGA_TYPE[Define.GVDISP_CARD_MAXNUM];
            nMemorySizes = new Int32[Define.GVDISP_CARD_MAXNUM];
            wVIDs = new UInt16[Define.GVDISP_CARD_MAXNUM];
            wDIDs = new UInt16[Define.GVDISP_CARD_MAXNUM];
            wSSIDs = new UInt16[Define.GVDISP_CARD_MAXNUM];
            wSVIDs = new UInt16[Define.GVDISP_CARD_MAXNUM];

            szDevDescs = new Char[640];
            szDrvDates = new Char[320];
            szDrvVersions = new Char[320];
            stLocs = new GVDISP_VGA_LOC[Define.GVDISP_CARD_MAXNUM];
        }

        /// <summary>
        /// Hands the raw buffer, the 64-char slot width and the card count to Common.getStrings.
        /// The slot width must stay in step with the 640 SizeConst above.
        /// </summary>
        public String[] sDevDescs
        {
            get {
                return Common.getStrings(szDevDescs, 64, nNumCards);
            }
        }
        /// <summary>
        /// Uses a 32-char slot width, matching the 320-char szDrvDates buffer.
        /// </summary>
        public String[] sDrvDates
        {
            get {
                return Common.getStrings(szDrvDates, 32, nNumCards);
            }
        }
        /// <summary>
        /// Uses the same 32-char slot width over szDrvVersions.
        /// </summary>
        public String[] sDrvVersions
        {
            get {
                return Common.getStrings(szDrvVersions, 32, nNumCards);
            }
        }

    }

    // VF clock info

    public struct GVDISP_CLOCK_INFO
    {
        /// <summary>
        /// Count of valid entries in stRanges. alloc() below does not touch it; the native call is
        /// left to set it.
        /// </summary>
        public Int32 nNumPerfLs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_PLEVEL_MAXNUM)]
        public GVDISP_PARAM_RANGE[] stRanges;

        /// <summary>
        /// Sizes stRanges to GVDISP_PLEVEL_MAXNUM so the struct can be marshaled by ref.
        /// </summary>
        public void alloc()
        {
            stRanges = new GVDISP_PARAM_RANGE[Define.GVDISP_PLEVEL_MAXNUM];
        }
    };

    public struct GVDISP_CLOCKS
    {
        public Int32 nNumPerfLs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_PLEVEL_MAXNUM)]
        public Int32[] nPerfLClocks; // Performance clock for each performance level, read-only via GetClockInfo, read-write via GetClock/SetClock

        /// <summary>
        /// Needed before GvGetPerfClock or GvGetPerfClockDefault, which take this struct by ref.
        /// </summary>
        public void alloc()
        {
            nPerfLClocks = new Int32[Define.GVDISP_PLEVEL_MAXNUM];
        }
    };

    // VF clock list for specified domain

    public struct GVDISP_CLOCK_VFPTS
    {
        public Int32 nNumVFPoints; // Point count

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_VFPT_MAXNUM)]
        public GVDISP_CLOCK_VFPT[] vfs; // VF points array

        /// <summary>
        /// Sizes vfs to the full GVDISP_VFPT_MAXNUM. nNumVFPoints says how many of those entries
        /// hold data.
        /// </summary>
        public void alloc()
        {
            vfs = new GVDISP_CLOCK_VFPT[Define.GVDISP_VFPT_MAXNUM];
        }
    };

    public struct GVDISP_CLOCK_VFSET
    {
        public Int32 nNumVFPoints; // Point count

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_VFPT_MAXNUM)]
        public GVDISP_CLOCK_VFOFFSET[] offset; // VF points array

        /// <summary>
        /// Sizes offset the same way, for GvGetVfClockOffset.
        /// </summary>
        public void alloc()
        {
            offset = new GVDISP_CLOCK_VFOFFSET[Define.GVDISP_VFPT_MAXNUM];
        }
    };

    // Fan curve info by index

    public struct GVDISP_FANCURVE
    {
        public GVDISP_FANCTRL_MODE mode;
        /// <summary>
        /// Only the first nStepCount entries of steps are meaningful. The array itself always has
        /// GVDISP_FANCURVE_MAXNUM elements for marshaling.
        /// </summary>
        public Int32 nStepCount; // how many steps defined in steps[]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_FANCURVE_MAXNUM)]
        public GVDISP_FANCURVE_DATA[] steps;
        /// <summary>
        /// Required before a get call and before GvSetFanCurve, since both marshal the steps array
        /// at its fixed length.
        /// </summary>
        public void alloc()
        {
            steps = new GVDISP_FANCURVE_DATA[Define.GVDISP_FANCURVE_MAXNUM];
        }
    };

    // -----------------------------------------------

    class InvkGvDisplay
    {
        /// <summary>
        /// Relative path shared by every import below. The library is loaded on the first call to
        /// any of them, not when the class is used.
        /// </summary>
        const string ModuleName = @"Gv\GvDisplayA.dll";


        // dll declartion

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvInitDispLib();
        /// <summary>
        /// Each Is* query below reports its answer through a ref Int32 used as a flag, separate
        /// from the UInt32 status return. Most default nGpuIndex to 0, the first GPU.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvFreeDispLib();
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsVgaOnBoard(ref Int32 bOnBoard, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvNewSeries(ref Int32 bNewNvSerials, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvBoost2(ref Int32 bNvBoost2, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvBoost3(ref Int32 bNvBoost3, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvBoost4(ref Int32 bNvBoost4, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvBoost5(ref Int32 bNvBoost5, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsOverDrive8(ref Int32 bOverDrive8, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsOverDriveN(ref Int32 bOverDriveN, Int32 nGpuIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsSupportOcScan(ref Int32 bSupport, Int32 nGpuIndex = 0);
        /// <summary>
        /// Unlike the other queries, this one takes no GPU index.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvIsNvSLI(ref Int32 bNvSLI);
        /// <summary>
        /// pInfo must have had alloc() called first; see GVDISP_VGA_INFO.alloc.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVgaInfo(ref GVDISP_VGA_INFO pInfo);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetRamType(Int32 nGpuIndex, ref GVDISP_RAM_TYPE type);
        /// <summary>
        /// The voltage calls default mode to GVDISP_CTRL_MODE.DRIVER, so callers that want another
        /// mode must pass it explicitly.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfVoltageInfo(Int32 nGpuIndex, GVDISP_VOLTAGE_DOMAIN_ID id, ref GVDISP_VOLTAGE_INFO Info, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfVoltage(Int32 nGpuIndex, GVDISP_VOLTAGE_DOMAIN_ID id, ref GVDISP_VOLTAGES Vols, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfVoltageDefault(Int32 nGpuIndex, GVDISP_VOLTAGE_DOMAIN_ID id, ref GVDISP_VOLTAGES Vols, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfVoltage(Int32 nGpuIndex, GVDISP_VOLTAGE_DOMAIN_ID id, GVDISP_VOLTAGE_TYPE type, UInt32 nVol, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfVoltageDefault(Int32 nGpuIndex, GVDISP_VOLTAGE_DOMAIN_ID id, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfOVoltageInfo(Int32 nGpuIndex, ref GVDISP_PARAM_RANGE Range);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfOVoltage(Int32 nGpuIndex, ref Int32 nPercent);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfOVoltageDefault(Int32 nGpuIndex, ref Int32 nPercent);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfOVoltage(Int32 nGpuIndex, Int32 nPercent);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfOVoltageDefault(Int32 nGpuIndex);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfClockInfo(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCK_INFO Info);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfClock(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCKS Clks);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfClockDefault(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCKS Clks);
        /// <summary>
        /// Sets one clock for one performance level nPLevel in domain id. GvSetPerfClockDefault
        /// restores the whole domain and takes no level.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfClock(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, Int32 nPLevel, Int32 nClock);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfClockDefault(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVfClockInfo(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCK_VFINFO Info);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVfClock(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCK_VFPTS Clks);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVfClockOffset(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCK_VFSET Clks);
        /// <summary>
        /// Takes a point index and returns a single clock through nClock, with no clock domain
        /// argument, unlike the other VF calls.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVfClockSet(Int32 nGpuIndex, Int32 nIndex, ref Int32 nClock);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetVfClockDefault(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, ref GVDISP_CLOCK_VFPTS Clks);
        /// <summary>
        /// Writes a single VF point at nIndex. GvSetVfClockDefault below resets the whole domain.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetVfClock(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id, Int32 nIndex, Int32 nClock);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetVfClockDefault(Int32 nGpuIndex, GVDISP_CLOCK_DOMAIN_ID id);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfDisplayClockRange(Int32 nGpuIndex, GVDISP_DISPLAY_DOMAIN_ID id, ref GVDISP_DISPLAY_RANGE Range);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfDisplayClock(Int32 nGpuIndex, GVDISP_DISPLAY_DOMAIN_ID id, ref GVDISP_DISPLAY Clks);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPerfDisplayClockDefault(Int32 nGpuIndex, GVDISP_DISPLAY_DOMAIN_ID id, ref GVDISP_DISPLAY Clks);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfDisplayClock(Int32 nGpuIndex, GVDISP_DISPLAY_DOMAIN_ID id, ref GVDISP_DISPLAY Clks);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPerfDisplayClockRange(Int32 nGpuIndex, GVDISP_DISPLAY_DOMAIN_ID id, ref GVDISP_DISPLAY_RANGE Range);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetFanCtrlMode(Int32 nGpuIndex, ref GVDISP_CTRL_MODE mode);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetFanCtrlMode(Int32 nGpuIndex, GVDISP_CTRL_MODE mode);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetFanCtrlCount(Int32 nGpuIndex, ref Int32 nCount);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetFanSpeedInfo(Int32 nGpuIndex, Int32 iFanIndex, GVDISP_FANSPD_TYPE type, ref GVDISP_FANSPEED_INFO Info, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetCurrentFanSpeed(Int32 nGpuIndex, Int32 iFanIndex, GVDISP_FANSPD_TYPE type, ref Int32 nFanSpeed, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetCurrentFanSpeed(Int32 nGpuIndex, Int32 iFanIndex, GVDISP_FANSPD_TYPE type, Int32 nFanSpeed, GVDISP_CTRL_MODE mode = GVDISP_CTRL_MODE.DRIVER);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetFanSpeedDefault(Int32 nGpuIndex);
        /// <summary>
        /// The fan-curve getters default nFanIndex to 0, while GvSetFanCurve and the zero-fan calls
        /// default it to -1. Omitting the index therefore selects different fan indices for reads
        /// and writes.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetFanCurveDefault(Int32 nGpuIndex, ref GVDISP_FANCURVE curve, Int32 nFanIndex = 0);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetFanCurve(Int32 nGpuIndex, ref GVDISP_FANCURVE curve, Int32 nFanIndex = 0);
        /// <summary>
        /// curve is passed by value, so nothing the native side writes into it comes back to the
        /// caller.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetFanCurve(Int32 nGpuIndex, GVDISP_FANCURVE curve, Int32 nFanIndex = -1);
        /// <summary>
        /// bool uses default interop marshaling here, a 4-byte Win32 BOOL, which the native
        /// signature has to match.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetZeroFan(Int32 nGpuIndex, ref bool bEnable, Int32 nFanIndex = -1);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetZeroFan(Int32 nGpuIndex, bool bEnable, Int32 nFanIndex = -1);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPowerInfo(Int32 nGpuIndex, ref GVDISP_POWER_INFO pInfo);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPower(Int32 nGpuIndex, ref Int32 nPower);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetPowerDefault(Int32 nGpuIndex, ref Int32 nPower);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPower(Int32 nGpuIndex, Int32 nPower);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetPowerDefault(Int32 nGpuIndex);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetTempInfo(Int32 nGpuIndex, ref GVDISP_TEMP_INFO Info);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetTemp(Int32 nGpuIndex, ref Int32 nTemp);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetTempDefault(Int32 nGpuIndex, ref Int32 nTemp);
        /// <summary>
        /// bRemTdpLim defaults to false and is marshaled as a 4-byte BOOL like the other bool
        /// parameters.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetTemp(Int32 nGpuIndex, Int32 nTemp, bool bRemTdpLim = false);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetTempDefault(Int32 nGpuIndex);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetClockThermalInfo(Int32 nGpuIndex, ref GVDISP_THERMAL_TFINFO thermInfo);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetClockThermal(Int32 nGpuIndex, ref GVDISP_THERMAL_TFPTS thermInfo);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetClockThermalDefault(Int32 nGpuIndex, ref GVDISP_THERMAL_TFPTS thermInfo);
        /// <summary>
        /// Passed by value like GvSetFanCurve. The caller's struct is not updated by this call.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvSetClockThermal(Int32 nGpuIndex, GVDISP_THERMAL_TFPTS thermInfo);
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvGetActivity(Int32 nGpuIndex, ref GVDISP_ACTIVITY Activity);


        /// <summary>
        /// Directory of the executing assembly, used as the base for the Gv\Gv.exe path in
        /// GetModelnameAndBios.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI string, not a file path, so it is parsed first. Percent
                // escapes such as %20 are decoded back to spaces before GetDirectoryName removes
                // the file name.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        /// <summary>
        /// Runs exePath with parameters, waits for it to exit and returns its standard output.
        /// Empty output, or output containing "Error" (case-sensitive), is replaced by the
        /// single-character sentinel "#".
        /// </summary>
        static string exec(String exePath, String parameters)
        {
            // UseShellExecute must be false for standard output and error to be redirected;
            // CreateNoWindow keeps a console from appearing.
            Process p = Process.Start(new ProcessStartInfo()
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                UseShellExecute = false,
                FileName = exePath,
                Arguments = parameters,
                Verb = "runas"
            });
            StreamReader outputReader = p.StandardOutput;
            StreamReader errorReader = p.StandardError;
            // Polls once per second, so a call can return up to about a second after the child has
            // actually exited.
            while (!p.HasExited)
            {
                Thread.Sleep(1000);
            }

            // Output is read only after exit, in one piece. Standard error is drained and
            // discarded; its content never affects the result.
            String result = outputReader.ReadToEnd();
            errorReader.ReadToEnd();
            p.Dispose();

            // Collapsing every failure to "#" lets the caller's Split('#')[0] yield an empty
            // string. For example, "#" splits into "" and "", so the model name comes back as "".
            if (result == null || result == "" || result.IndexOf("Error") >= 0)
                result = "#";
            return result;
        }

        /// <summary>
        /// Returns only the text before the first '#' in Gv.exe's output, for example "ModelX" from
        /// "ModelX#rest". Any later fields are dropped, and any failure gives an empty string.
        /// </summary>
        public static string GetModelnameAndBios(int nIndex)
        {
            // The GPU index is passed as the only command-line argument, in its decimal form.
            string retStr = exec(Path.Combine(InvkGvDisplay.AssemblyDirectory, @"Gv\Gv.exe"), nIndex.ToString());
            string model = retStr.Split('#')[0];
            return model;
        }

    }

}
