/*
 * Holds the UI argument interface and winMsg, which mixes Win32 message numbers with the wParam,
 * lParam and hook codes read alongside them, for comparison in a Message_handler implementation.
 */
using System.Collections.Generic;

namespace LorroRen
{
    /// <summary>Ui args, UI_ID from UI_Ids</summary>
    public interface IUI_Args_Class
    {
        /// <summary>
        /// Takes a UI_Ids value as int, e.g. 3 for Lib_Set.
        /// </summary>
        int UI_ID { get; set; }
        Dictionary<string, string> Ext_Args { get; set; }
    }

    public enum winMsg
    {
        // Screen's resolution change
        WM_DISPLAYCHANGE        = 0x007e,
        // Device changes event
        WM_DEVICECHANGE         = 0x0219,
        /// <summary>
        /// A wParam code of WM_DEVICECHANGE rather than a message of its own.
        /// </summary>
        DBT_DEVICEARRIVAL       = 0x8000,
        // Power change msg
        WM_POWERBROADCAST       = 0x0218,
        WM_HOTKEY               = 0x0312,
        WM_INPUT                = 0x00FF,
        WM_SIZING               = 0x0214,
        WM_SIZE                 = 0x0005,
        WM_DPICHANGED           = 0x02E0,
        // For APM Query.
        PBT_APMQUERYSUSPEND         = 0x0000,
        PBT_APMQUERYSTANDBY         = 0x0001,
        // Canceled apm request
        PBT_APMQUERYSUSPENDFAILED   = 0x0002,
        PBT_APMQUERYSTANDBYFAILED   = 0x0003,
        // For APM Notifying
        PBT_APMSUSPEND              = 0x0004,
        PBT_APMSTANDBY              = 0x0005,
        PBT_APMRESUMECRITICAL       = 0x0006,
        PBT_APMRESUMESUSPEND        = 0x0007,
        PBT_APMRESUMESTANDBY        = 0x0008,
        PBT_APMBATTERYLOW           = 0x0009,
        PBT_APMPOWERSTATUSCHANGE    = 0x000A,
        PBT_APMOEMEVENT             = 0x000B,
        PBT_APMRESUMEAUTOMATIC      = 0x0012,
        PBT_POWERSETTINGCHANGE      = 0x8013,
        // For action to keyboard
        WH_KEYBOARD_LL              = (13),
        WM_SYSCOMMAND               = (0x0112),
        SC_SCREENSAVE               = (0xF140),
        SC_CLOSE                    = (0xF060),
        /// <summary>
        /// Arrives as a WM_SYSCOMMAND wParam, with lParam set to MONITORON, MONITOROFF or
        /// MONITORSTANBY.
        /// </summary>
        SC_MONITORPOWER             = (0xF170),
        SC_MAXIMIZE                 = 0xF030,
        MONITORON                   = (-1),
        MONITOROFF                  = (2),
        MONITORSTANBY               = (1),
        /// <summary>
        /// wParam codes of WM_SIZE; 2 also equals MONITOROFF, so the enum name for such a value is
        /// ambiguous.
        /// </summary>
        SIZE_MAXIMIZED              = 2,
        SIZE_RESTORED               = 0
    }
}
