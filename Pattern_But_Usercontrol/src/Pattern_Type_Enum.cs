/*
 * Holds the integer codes and fixed values the control library works with. These include pattern
 * type numbers, a separate scene numbering, layout sizes, two button captions, mode numbers and
 * "other mode" numbers. Pattern values are plain ints, the same type the button control parses
 * from Tag and sends in PatternEvent.Pattern_Type. The sets overlap in value, so a number is
 * meaningful only together with the set it comes from.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pattern_But_Usercontrol
{
    public static class Pattern_Type_Enum
    {
        /// <summary>
        /// The pattern codes use every value from 0x00 through 0x41 exactly once. Two more codes
        /// lie outside that run: PatternType_3ColorCycle and PatternType_LEGO_2.
        /// </summary>
        public const int PatternType_Still = 0x00;

        public const int PatternType_Breath = 0x01;

        public const int PatternType_Beat = 0x02;

        public const int PatternType_MixColor = 0x03;

        public const int PatternType_Flash = 0x04;

        public const int PatternType_Random = 0x05;

        public const int PatternType_Wave = 0x06;

        public const int PatternType_Scenes = 0x07;

        public const int PatternType_off = 0x08;

        public const int PatternType_auto = 0x09;

        public const int PatternType_other = 0x0A;

        public const int PatternType_DFlash = 0x0B;

        public const int PatternType_Digital_Star = 0x0C;

        public const int PatternType_Digital_Mettor = 0x0D;

        public const int PatternType_Digital_Shaking = 0x0E;

        public const int PatternType_Digital_Explode = 0x0F;

        public const int PatternType_Digital_Recover = 0x10;

        public const int PatternType_Digital_DMeteor = 0x11;

        public const int PatternType_Digital_ColorStack = 0x12;

        public const int PatternType_Digital_Colorrain = 0x13;

        public const int PatternType_Digital_ColorStack_Set = 0x14;

        public const int PatternType_Digital_Colorrain_Set = 0x15;

        public const int PatternType_Demo = 0x16;

        public const int PatternType_Default = 0x17;

        public const int PatternType_DDR1 = 0x18;

        public const int PatternType_DDR2 = 0x19;

        public const int PatternType_DDR3 = 0x1A;

        public const int PatternType_DDR4 = 0x1B;

        public const int PatternType_DDR5 = 0x1C;

        public const int PatternType_DDR6 = 0x1D;

        public const int PatternType_Keyboard1 = 0x1E;

        public const int PatternType_Keyboard2 = 0x1F;

        public const int PatternType_Game = 0x20;

        public const int PatternType_Digital_Wave = 0x21;

        public const int PatternType_AWave = 0x22;

        public const int PatternType_MCURandom = 0x23;

        public const int PatternType_Wave1 = 0x24;

        public const int PatternType_Wave2 = 0x25;


        public const int PatternType_VGA_GRADIENT = 0x26;

        public const int PatternType_VGA_COLOR_SHIFT = 0x27;

        public const int PatternType_VGA_CLAWS = 0x28;

        public const int PatternType_VGA_RAINBOW_LOOP = 0x29;

        public const int PatternType_VGA_THREE_COLOR_CYCLING = 0x2A;

        public const int PatternType_VGA_WAVE = 0x2B;

        public const int PatternType_VGA_COOL_CYCLE = 0x2C;



        public const int PatternType_Monitor_0 = 0x2D;

        public const int PatternType_Monitor_1 = 0x2E;

        public const int PatternType_Monitor_2 = 0x2F;

        public const int PatternType_VGA_RADIATE = 0x30;

        public const int PatternType_VGA_Monitor = 0x31;

        public const int PatternType_TriColor = 0x32;

        public const int PatternType_Gradient = 0x33;

        public const int PatternType_ColorShift = 0x34;

        public const int PatternType_3_Wave = 0x35;

        public const int PatternType_7_Wave = 0x36;

        public const int PatternType_PACMAN = 0x37;

        public const int PatternType_SPIN = 0x38;

        public const int PatternType_SWITCH = 0x39;

        public const int PatternType_DAZZLE = 0x3A;

        public const int PatternType_2ColorCycle = 0x3B;

        public const int PatternType_7ColorCycle = 0x3C;

        /// <summary>
        /// At 0x42 this is the highest hex code, yet it is declared before LEGO (0x3D); declaration
        /// order has no effect on const values.
        /// </summary>
        public const int PatternType_3ColorCycle = 0x42;
        public const int PatternType_LEGO = 0x3D;
        /// <summary>
        /// Written in decimal, 611 lies far outside the 0x00 to 0x42 range of the other pattern
        /// codes, so anything that assumes codes fit that range must treat it separately.
        /// </summary>
        public const int PatternType_LEGO_2 = 611;

        public const int PatternType_AORURA = 0x3E;

        public const int PatternType_TEMPA = 0x3F;

        public const int PatternType_TEMPB = 0x40;

        public const int PatternType_COUNTER_CLOCK_WISE = 0x41;

        /// <summary>
        /// Scene codes are their own numbering: -1 means no scene, then 0 through 0x11. They share
        /// values with pattern codes; for example, 5 is SceneType_off but also PatternType_Random.
        /// </summary>
        public const int SceneType_No = -1;

        public const int SceneType_Still = 0;

        public const int SceneType_Breath = 1;

        public const int SceneType_Beat = 2;

        public const int SceneType_MixColor = 3;

        public const int SceneType_Flash = 4;

        public const int SceneType_off = 5;

        public const int SceneType_DFlash = 6;

        /// <summary>
        /// From here the scene numbers are written in hex but continue the run, with 0x07 following
        /// 6. SceneType_Digital_Wave is 0x07, while PatternType_Digital_Wave is 0x21.
        /// </summary>
        public const int SceneType_Digital_Wave = 0x07;

        public const int SceneType_Digital_Star = 0x08;

        public const int SceneType_Digital_Metro = 0x09;

        public const int SceneType_Digital_Shaking = 0x0A;

        public const int SceneType_Digital_Explode = 0x0B;

        public const int SceneType_Digital_Recover = 0x0C;

        public const int SceneType_Digital_DMeteor = 0x0D;

        public const int SceneType_Digital_ColorStack = 0x0E;

        public const int SceneType_Digital_Colorrain = 0x0F;

        public const int SceneType_Digital_ColorStack_Set = 0x10;

        public const int SceneType_Digital_Colorrain_Set = 0x11;

        public const int Gap_Height = 40;

        public const int But_Width = 22;

        public const int But_Hheight = 50;

        /// <summary>
        /// Col_width is the only double among these sizes; the others are ints.
        /// </summary>
        public const double Col_width = 100;

        public const int Sample_Txt_Height = 20;

        public const int Default_showtime = 10;

        /// <summary>
        /// Caption strings for the horizontal and vertical buttons.
        /// </summary>
        public const string Hor_But_Content = "HOR";

        public const string Ver_But_Content = "VER";

        /// <summary>
        /// Mode numbers run from 0 to 2.
        /// </summary>
        public const int Mode_Easy = 0;

        public const int Mode_Adv = 1;

        public const int Mode_Array = 2;

        /// <summary>
        /// The other-mode numbers 0x00 to 0x07 form another separate set, again overlapping pattern
        /// and scene values.
        /// </summary>
        public const int Other_mode_CPUTEMP = 0x00;
        public const int Other_mode_CPUUSAGE = 0x01;
        public const int Other_mode_CPUFAN = 0x02;
        public const int Other_mode_MEMORYOC = 0x03;
        public const int Other_mode_LANSPEED = 0x04;
        public const int Other_mode_STATSTATUS = 0x05;
        public const int Other_mode_DAYTIME = 0x06;
        public const int Other_mode_SYSTEMTEMP = 0x07;
       
    
       
    }


   
    }
