/*
 * Enum codes for keyboard zones, keyboard kinds, chipsets, and the Ione lighting modes, colors,
 * directions and effect types.
 */
namespace LannoRen.Global
{
    public enum ZoneRgb
    {
        Left = 1,
        Center = 2,
        Right = 3,
        /// <summary>
        /// All is 10, which leaves 4 to 9 unused after the three zones.
        /// </summary>
        All = 10,
    }

    public enum YEKeyboard
    {
        Normal = 0,
        AllWhite = 1,
        ZoneRgb = 2,
    }

    public enum KeyboardChipset
    {
        Ite,
        Ione
    }

    /// <summary>
    /// 燈效類型：單色
    /// </summary>
    public enum IoneMode
    {
        Single,
        Random
    }

    /// <summary>
    /// 燈效類型：顏色
    /// </summary>
    public enum IoneColor
    {
        /// <summary>
        /// The order differs from FusionLightColor, so a raw int cast changes the color:
        /// FusionLightColor.Green is 2, and 2 here is Orange.
        /// </summary>
        Red = 1,
        Orange,
        Yellow,
        Green,
        Blue,
        Purple,
        White,
        Random
    }

    /// <summary>
    /// 燈效類型：方向
    /// </summary>
    public enum IoneDirection
    {
        /// <summary>
        /// Starts at 0, while FusionLightDirection starts at 1 with Right first, so Left2Right is 0
        /// here.
        /// </summary>
        Left2Right = 0,
        Right2Left,
        Down2Up,
        Up2Down,
        Clockwise,
        AntiClockwise
    }

    /// <summary>
    /// 燈效類型：類別
    /// </summary>
    public enum IoneLightType
    {
        /// <summary>
        /// The implicit values run from 0 for Static to 20 for VivaTrigger.
        /// </summary>
        Static,
        Breathing,
        Flow,
        Firework,
        Ripple,
        Rain,
        Cycling,
        Trigger,
        Pulse,
        Radar,
        StarShining,
        Wave,
        Cross,
        Dragonstrike,
        Bloom,
        Spiral,
        Merge,
        Crash,
        Customize,
        VivaIdle,
        VivaTrigger,
    }
}
