/*
 * Numeric codes for Fusion lighting effects, colors and directions, fan modes, upload counters and
 * command kinds. Every enum here except UploadType sets its first value explicitly, so an int cast
 * yields these fixed numbers.
 */
namespace LannoRen.Global
{
    public enum FusionLightEffect
    {
        Static = 1,
        Breathing,
        Wave,
        Fadeonkeypress,
        Marquee,
        Ripple,
        Flashonkeypress,
        Neon,
        Rainbowmarquee,
        Raindrop,
        Circlemarquee,
        Hedge,
        Rotate,
        /// <summary>
        /// The custom slots restart at 51, so Custom1 to Custom5 are 51 to 55, and 14 to 50 are
        /// unused after Rotate at 13.
        /// </summary>
        Custom1 = 51,
        Custom2,
        Custom3,
        Custom4,
        Custom5,
    }

    public enum FusionLightColor
    {
        Red = 1,
        Green,
        Yellow,
        Blue,
        Orange,
        Purple,
        White,
        Random,
    }

    public enum FusionLightDirection
    {
        Right = 1,
        Left,
        Up,
        Down,
        Clockwise,
        AntiClockwise,
    }

    public enum UploadType
    {
        /// <summary>
        /// With no explicit values, UsageCount is 0, SetupCount 1 and UninstallCount 2.
        /// </summary>
        UsageCount,
        SetupCount,
        UninstallCount,
    }

    public enum FanMode
    {
        Game = 1,
        Eco,
        Normal,
        Turbo,
        Fixed,
        Dynamic
    }

    public enum CmdInfo
    {
        /// <summary>
        /// The codes run from 1 to 23 in declaration order, so inserting a member shifts each later
        /// code.
        /// </summary>
        GetLightEffect = 1,
        SetLightEffect,
        GetFirmwareVersion,
        GetFanSpeed,
        GetMacroContent,
        SetMacroContent,
        GetSystemInfo,
        GetSensorInfo,
        AddMacro,
        UpdateMacro,
        GetAllMacros,
        GetKeyMatrix,
        GetPictureMatrix,
        RecordingBegin,
        RecordingStop,
        ClearAllMacroDetails,
        SetLightEffectSelteviaMointor,
        SetLightEffectSelteviaSynch,
        CloseUwp,
        OpenUwp,
        UpdateBrightness,
        UpdateSpeed,
        UpdateColor,
    }
}
