/*
 * Declares the constants, enums and plain structs that carry GPU and HID device data between
 * managed code and native libraries. The structs use the default sequential layout, so their field
 * order and field types set the byte layout native code sees when they are marshaled. GVHID_INFO
 * and GVDEV_INFO are the types the HID wrapper passes to, and reads back from, its native calls.
 * The two structs with inline arrays hold a null array until alloc gives it the length named in
 * its MarshalAs attribute.
 */
using System;
using System.Runtime.InteropServices;

namespace GvLoader {
    /// <summary>
    /// Values are set explicitly, so the number for each vendor does not depend on member order.
    /// </summary>
    public enum VGA_TYPE {
        ATI = 0x1,
        NVIDIA = 0x2
    }

    /// <summary>
    /// Holds only constants and serves as a home for limits; two of them also size the marshaled
    /// arrays further down.
    /// </summary>
    public struct Define {
        public const int GVDISP_CARD_MAXNUM = 10;
        public const int GVDISP_PLEVEL_MAXNUM = 15;
        public const int GVDISP_FANCURVE_MAXNUM = 15;
        public const int GVDISP_VFPT_MAXNUM = 255;
        public const int GVDISP_TFPT_MAXNUM = 3;
    }

    /// <summary>
    /// Identifies the devices to look for. It is passed by value to the native count and search
    /// calls, so its three fields travel as three 32-bit unsigned values in this order.
    /// </summary>
    public struct GVHID_INFO {
        public uint uVID;
        public uint uPID;
        public uint uReportId;

        public GVHID_INFO(uint v, uint p, uint r) {
            uVID = v;
            uPID = p;
            uReportId = r;
        }
    }

    /// <summary>
    /// One entry of the list the native search writes into unmanaged memory. GetDeviceList copies
    /// each entry out with PtrToStructure, so the field order and sizes here must match what that
    /// search writes. hidDevice is the handle later passed to the read, write and command calls.
    /// </summary>
    public struct GVDEV_INFO {
        public IntPtr hidDevice;
        public UInt16 InputReportLen;
        public UInt16 OutputReportLen;
    }


    public struct GVDISP_FANCURVE_DATA {
        public int nDB;
        public int nRpm;
        public int nTemperature;
    }

    public struct GVDISP_VGA_LOC {
        public byte acBus;
        public byte acDevice;
        public byte acFunction;
    }

    public struct GVDISP_DISPLAY {
        public int nWidth;
        public int nHeight;
        public int nColor;
        public int nRefreshRate;
        public int nPixelClock;
    }

    public struct GVDISP_VOLTAGES {
        public int nLevel;
        public int nVoltage;
    }

    /// <summary>
    /// Each flag is a single distinct bit, so flags can be OR-combined: GPUCLK | TEMPERATURE is
    /// 0x41. ALL sets every bit of the 32-bit mask, including bits that have no named flag.
    /// </summary>
    public struct GVDISP_PERF {
        public const uint GPUCLK = 0x00000001;
        public const uint MEMCLK = 0x00000002;
        public const uint SHDCLK = 0x00000004;
        public const uint GPUVOL = 0x00000008;
        public const uint POWER = 0x00000010;
        public const uint GPUUSAGE = 0x00000020;
        public const uint TEMPERATURE = 0x00000040;
        public const uint MEMUSAGE = 0x00000080;

        public const uint TGP = 0x00000100;
        public const uint ALL = 0xFFFFFFFF;
    }

    /// <summary>
    /// Nests GVDISP_CUR_PERF by value as its last field, so when marshaled that struct's fields
    /// follow nMaxBaseVoltage in the same block.
    /// </summary>
    public struct GVDISP_ACTIVITY {
        public uint dwPerfs;
        public Int32 nCurPerfLevel;
        public Int32 nGpuBaseClock;
        public Int32 nGpuBoostClock;
        public Int32 nMemBaseClock;
        public UInt32 nGpuBaseVoltage;
        public UInt32 nMaxBaseVoltage;
        public GVDISP_CUR_PERF curPerfs;
    }

    public struct GVDISP_CUR_PERF {
        public Int32 nGpuClock;
        public Int32 nMemoryClock;
        public Int32 nShaderClock;
        public UInt32 nGpuVoltage;
        public Int32 nPower;
        public Int32 nGpuUsage;
        public Int32 nMemUsage;
        public Int32 nTemperature;

        public Int32 nTGP;
    }

    public enum GVDISP_CTRL_MODE {
        DRIVER,
        FIRMWARE
    }

    public enum GVDISP_FANCTRL_MODE {
        AUTO,
        MANUAL
    }

    public enum GVDISP_VOLTAGE_TYPE {
        LEVEL,
        VALUE
    }

    public enum GVDISP_FANSPD_TYPE {
        PERCENT,
        RPM
    }

    /// <summary>
    /// Members count up from GPU = 0, so MAX is 4, the number of members before it.
    /// </summary>
    public enum GVDISP_VOLTAGE_DOMAIN_ID {
        GPU = 0,
        MEMORY,
        PCIE,
        VDDCI,
        MAX
    }

    public enum GVDISP_CLOCK_DOMAIN_ID {
        GPU = 0,
        MEMORY,
        SHADER
    };

    public enum GVDISP_DISPLAY_DOMAIN_ID {
        GVDISP_DISPLAY_DOMAIN_ID_CLOCK,
    }

    /// <summary>
    /// Values are implicit and count up from UNKNOWN = 0 to DDR6X = 10. Inserting or reordering
    /// members shifts every number after the change.
    /// </summary>
    public enum GVDISP_RAM_TYPE {
        UNKNOWN = 0,
        SDRAM,
        DDR1,
        DDR2,
        DDR3,
        DDR4,
        DDR5,
        LPDDR2,
        DDR5X,
        DDR6,
        DDR6X
    }

    /// <summary>
    /// Used by the info structs below as a max, min and step triple. In memory nMax comes before
    /// nMin.
    /// </summary>
    public struct GVDISP_PARAM_RANGE {
        public Int32 nMax;
        public Int32 nMin;
        public Int32 nStep;
    }

    public struct GVDISP_CLOCK_VFINFO {
        public GVDISP_PARAM_RANGE stVfIndex;
        public GVDISP_PARAM_RANGE stRangesd;
    }

    public struct GVDISP_CLOCK_VFOFFSET {
        public int nIndex;
        public int nOffset;
    }

    public struct GVDISP_CLOCK_VFPT_VAL {
        public int nVoltage;
        public int nClock;
    }

    public struct GVDISP_CLOCK_VFPT {
        public int nIndex;
        public GVDISP_CLOCK_VFPT_VAL value;
    }

    public struct GVDISP_DISPLAY_RANGE {
        public int nWidth;
        public int nHeight;
        public GVDISP_PARAM_RANGE stDisplay;
    }

    public struct GVDISP_POWER_INFO {
        public GVDISP_PARAM_RANGE stRange;
    }

    public struct GVDISP_FANSPEED_INFO {
        public GVDISP_PARAM_RANGE stRange;
    }

    public struct GVDISP_TEMP_INFO {
        public GVDISP_PARAM_RANGE stRange;
    }

    public struct GVDISP_VOLTAGE_INFO {
        public GVDISP_PARAM_RANGE stLevel;
        public GVDISP_PARAM_RANGE stRange;
    }

    public struct GVDISP_THERMAL_TFPTS_VAL {
        public Int32 nTemperature;
        public int nClock;
    }

    /// <summary>
    /// Default instances hold a null array. alloc replaces it with a fresh array of
    /// GVDISP_PLEVEL_MAXNUM entries, the length that SizeConst expects, and discards any earlier
    /// contents.
    /// </summary>
    public struct GVDISP_THERMAL_TFINFO {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_PLEVEL_MAXNUM)]
        public GVDISP_PARAM_RANGE[] stRanges;

        public void alloc() {
            stRanges = new GVDISP_PARAM_RANGE[Define.GVDISP_PLEVEL_MAXNUM];
        }
    }

    /// <summary>
    /// Follows the same pattern with GVDISP_TFPT_MAXNUM entries. nTemperatureCap comes after the
    /// inline array when marshaled, so the array length fixes its offset.
    /// </summary>
    public struct GVDISP_THERMAL_TFPTS {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.GVDISP_TFPT_MAXNUM)]
        public GVDISP_THERMAL_TFPTS_VAL[] value;
        public int nTemperatureCap;

        public void alloc() {
            value = new GVDISP_THERMAL_TFPTS_VAL[Define.GVDISP_TFPT_MAXNUM];
        }
    }
}
