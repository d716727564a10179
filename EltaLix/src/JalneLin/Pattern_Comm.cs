/*
 * Defines integer codes for lighting pattern types as constants in a static class.
 * Ani_Pattern_Class.Ani_Fun matches its Mode against six of them: Still, Breath, Flash, off, auto
 * and DFlash. Every other code falls to its default branch, which does not animate. The values run
 * from 0 to 66 plus one at 611, and no two are equal.
 */
namespace JalneLin
{
    /// <summary>
    /// As const fields, these values are copied into calling code at compile time, so changing one
    /// requires rebuilding every assembly that uses it.
    /// </summary>
    public static class Pattern_Comm
    {
        //WT388
        public const int PatternType_Still = 0;                //靜態
        /// <summary>
        /// Selects AniBreathFun, which dims from the From lightness to the To lightness and back.
        /// </summary>
        public const int PatternType_Breath = 1;               //呼吸 
        public const int PatternType_Beat = 2;                 //心跳
        public const int PatternType_MixColor = 3;             //彩色
        /// <summary>
        /// Flash and DFlash both run AniFlashFun, while the Flash and DFlash sections of sp.xml
        /// fill separate timing tables.
        /// </summary>
        public const int PatternType_Flash = 4;                //閃光
        public const int PatternType_Random = 5;               //隨機
        public const int PatternType_Wave = 6;                 //波浪模式
        public const int PatternType_Scenes = 7;               //場景模式
        /// <summary>
        /// Handled like Still: Ani_Fun reports the From colour once, and the animation thread then
        /// stops.
        /// </summary>
        public const int PatternType_off = 8;                  //關閉
        /// <summary>
        /// Selects AniColorCycleFun, which advances the hue by Steps degrees per step.
        /// </summary>
        public const int PatternType_auto = 9;                 //依喜好
        public const int PatternType_other = 10;               //保留        
        public const int PatternType_DFlash=11;                 // 雙色閃光
        public const int PatternType_Digital_Star=12;            //數位-星
        public const int PatternType_Digital_Mettor=13;         //數位-流星
        public const int PatternType_Digital_Shaking=14;        //數位-搖動
        public const int PatternType_Digital_Explode=15;        //數位-爆炸
        public const int PatternType_Digital_Recover = 16;      //數位-恢復
        public const int PatternType_Digital_DMeteor = 17;      //數位-雙流星
        public const int PatternType_Digital_ColorStack = 18;   //數位-顏色堆疊
        public const int PatternType_Digital_Colorrain = 19;    //數位-顏色雨
        public const int PatternType_Digital_ColorStack_Set = 20;    //顏色堆疊設置程序使用
        public const int PatternType_Digital_Colorrain_Set = 21;    //顏色雨設置程序使用
        public const int PatternType_Demo = 22;                //Demo
        public const int PatternType_Default = 23;             //預設  
        /// <summary>
        /// DDR1 to DDR6 take the consecutive values 24 to 29, and Ani_Fun has no case for them.
        /// </summary>
        public const int PatternType_DDR1 = 24;
        public const int PatternType_DDR2 = 25;
        public const int PatternType_DDR3 = 26;
        public const int PatternType_DDR4 = 27;
        public const int PatternType_DDR5 = 28;
        public const int PatternType_DDR6 = 29;
        public const int PatternType_Keyboard1 = 30;
        public const int PatternType_Keyboard2 = 31;
        public const int PatternType_Game = 32;
        public const int PatternType_Digital_Wave = 33;
        public const int PatternType_AWave = 34;
        public const int PatternType_MCURandom = 35;
        public const int PatternType_Wave1 = 36;
        public const int PatternType_Wave2 = 37;
        public const int PatternType_VGA_GRADIENT = 38;        //漸層(VGA)
        public const int PatternType_VGA_COLOR_SHIFT = 39;     //色偏(VGA)
        public const int PatternType_VGA_CLAWS = 40;           //爪痕(VGA)
        public const int PatternType_VGA_RAINBOW_LOOP = 41;    //彩虹循環(VGA)
        public const int PatternType_VGA_THREE_COLOR_CYCLING = 42; //三彩顯示(VGA)
        public const int PatternType_VGA_WAVE = 43;            //彩虹波浪(VGA)
        public const int PatternType_VGA_COOL_CYCLE = 44;      //酷炫循環(VGA)
        public const int PatternType_Monitor_0 = 45;           //泛光聯動_0
        public const int PatternType_Monitor_1 = 46;           //泛光聯動_1
        public const int PatternType_Monitor_2 = 47;           //泛光聯動_2
        public const int PatternType_VGA_RADIATE = 48;          //漸層輻射(VGA)
        public const int PatternType_VGA_Monitor = 49;          //泛光聯動 
        public const int PatternType_TriColor = 50;             //三色頻閃
        public const int PatternType_Gradient = 51;             //漸層
        public const int PatternType_ColorShift = 52;           //自定義色偏
        public const int PatternType_3_Wave = 53;               //3側光
        public const int PatternType_7_Wave = 54;               //7側光
        public const int PatternType_PACMAN = 55;               //吃豆豆
        public const int PatternType_SPIN = 56;                 //迴旋
        public const int PatternType_SWITCH = 57;               //色彩切換
        public const int PatternType_DAZZLE = 58;               //絢麗
        public const int PatternType_2ColorCycle = 59;          // 雙色循環
        public const int PatternType_7ColorCycle = 60;          // 七彩循環
        /// <summary>
        /// Declared out of order: its value 66 follows the 65 of COUNTER_CLOCK_WISE, not 60.
        /// </summary>
        public const int PatternType_3ColorCycle = 66;          //三色循環
        public const int PatternType_LEGO = 61;                // Lego
        /// <summary>
        /// 611 lies outside the 0 to 66 run, so treat these codes as identifiers, not as array
        /// indexes or loop bounds.
        /// </summary>
        public const int PatternType_LEGO_2 = 611;              //Lego_2
        public const int PatternType_AORURA = 62;               //極光
        public const int PatternType_TEMPA = 63;                //幻影A
        public const int PatternType_TEMPB = 64;                //幻影B
        /// <summary>
        /// A new code must not equal 8888, the value Ani_Pattern_Class uses for its sync mode, or
        /// Mode could not tell the two apart.
        /// </summary>
        public const int PatternType_COUNTER_CLOCK_WISE = 65;   //逆時針
    }
}
