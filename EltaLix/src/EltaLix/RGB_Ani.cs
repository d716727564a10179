/*
 * Loads per-speed timing tables from an XML file and drives colour animations on a background
 * thread. Ani_Time_Table_Class holds static ten-row timing tables, four of which
 * LoadSpeedValFromXml can overwrite in place from sp.xml under a chosen node. Ani_Pattern_Class
 * keeps a mode, timing fields and HSL colours, and each Ani_Fun call advances the pattern by one
 * step: it updates Return_HSL and blocks for that step's delay. Ani_Class repeats those calls on a
 * background thread and raises Color_Change after each step until Ani_flag is cleared, no handler
 * is attached, or the mode stops animating. From_Color, and To_Color for breath and flash, must be
 * set before starting, since the steppers read those colours.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;
using static UIEffect.WPF_Color_wheel;
using System.IO;
using System.Xml;
using JalneLin;

namespace EltaLix
{
    /// <summary>
    /// Holds speed tables as public static mutable arrays shared by the whole process. Each table
    /// has ten rows, and its values shrink from row 0 to row 9.
    /// </summary>
    public class Ani_Time_Table_Class
    {
        /// <summary>
        /// Returns 0 when the file is missing or any step throws, and 1 otherwise. The path is
        /// cur_path followed directly by "sp.xml" with no separator added, so "cfg/" gives
        /// "cfg/sp.xml" while "cfg" gives "cfgsp.xml". Node_Select names the child of the html root
        /// whose Breathing, Flash, DFlash and Cycle sections are read, in that order.
        /// </summary>
        public static uint LoadSpeedValFromXml(string Node_Select,string cur_path)
        {
            uint outval = 1;
            int loop_index;

            string xml_file_path = "sp.xml";
            xml_file_path = xml_file_path.Insert(0, cur_path);
            XmlDocument mDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            mDoc.XmlResolver = null;

            if (!File.Exists(xml_file_path))
            {
                // A missing file leaves every table untouched.
                return 0;
            }

            try
            {
                mDoc.Load(xml_file_path);

                XmlNodeList SpNodeList;
                string wtbase0_val, wtBase1_val, wtBase2_val;
                int wtBase_Data0, wtBase_Data1, wtBase_Data2;
                bool wtBase0_convet_resukt, wtBase1_convet_result, wtBase2_convet_result;
                //==================================
                //Breath Data
                //==================================
                SpNodeList = mDoc.SelectNodes("html/" + Node_Select + "/Breathing/sp");
                // Rows are written from index 0, and only for sp elements whose values all parse.
                // With fewer than ten such elements, the remaining rows keep their old values. An
                // eleventh valid element indexes past the array and throws, so the call returns 0.
                loop_index = 0;
                //遍歷所有子節點  
                foreach (XmlNode MyNode in SpNodeList)
                {
                    wtBase_Data0 = 0;
                    wtBase_Data1 = 0;

                    // A missing attribute makes the indexer yield null and the Value access throw.
                    // That ends the whole load with 0, and sections already read stay applied.
                    wtbase0_val = MyNode.Attributes["wtBase0"].Value;
                    wtBase1_val = MyNode.Attributes["wtBase1"].Value;

                    wtBase0_convet_resukt = int.TryParse(wtbase0_val, out wtBase_Data0);
                    wtBase1_convet_result = int.TryParse(wtBase1_val, out wtBase_Data1);

                    // A row with any non-numeric value is skipped without advancing loop_index, so
                    // the next valid element takes its slot: if the second sp has wtBase0="x", the
                    // third fills row 1.
                    if (wtBase0_convet_resukt && wtBase1_convet_result)
                    {
                        Ani_Time_Table_Class.PluseTiming[loop_index, 0] = wtBase_Data0;
                        Ani_Time_Table_Class.PluseTiming[loop_index, 1] = wtBase_Data1;
                        loop_index++;
                    }
                }
                //=======================
                //Flash Data
                //=======================
                SpNodeList = mDoc.SelectNodes("html/" + Node_Select + "/Flash/sp");
                loop_index = 0;
                //遍歷所有子節點  
                foreach (XmlNode MyNode in SpNodeList)
                {
                    wtBase_Data0 = 0;
                    wtBase_Data1 = 0;
                    wtBase_Data2 = 0;

                    wtbase0_val = MyNode.Attributes["wtBase0"].Value;
                    wtBase1_val = MyNode.Attributes["wtBase1"].Value;
                    wtBase2_val = MyNode.Attributes["wtBase2"].Value;

                    wtBase0_convet_resukt = int.TryParse(wtbase0_val, out wtBase_Data0);
                    wtBase1_convet_result = int.TryParse(wtBase1_val, out wtBase_Data1);
                    wtBase2_convet_result = int.TryParse(wtBase2_val, out wtBase_Data2);

                    if (wtBase0_convet_resukt && wtBase1_convet_result && wtBase2_convet_result)
                    {
                        Ani_Time_Table_Class.FlashTiming[loop_index, 0] = wtBase_Data0;
                        Ani_Time_Table_Class.FlashTiming[loop_index, 1] = wtBase_Data1;
                        Ani_Time_Table_Class.FlashTiming[loop_index, 2] = wtBase_Data2;
                        loop_index++;
                    }
                }
                //=======================
                //DFlash Data
                //=======================
                SpNodeList = mDoc.SelectNodes("html/" + Node_Select + "/DFlash/sp");
                loop_index = 0;
                //遍歷所有子節點  
                foreach (XmlNode MyNode in SpNodeList)
                {
                    wtBase_Data0 = 0;
                    wtBase_Data1 = 0;
                    wtBase_Data2 = 0;

                    wtbase0_val = MyNode.Attributes["wtBase0"].Value;
                    wtBase1_val = MyNode.Attributes["wtBase1"].Value;
                    wtBase2_val = MyNode.Attributes["wtBase2"].Value;

                    wtBase0_convet_resukt = int.TryParse(wtbase0_val, out wtBase_Data0);
                    wtBase1_convet_result = int.TryParse(wtBase1_val, out wtBase_Data1);
                    wtBase2_convet_result = int.TryParse(wtBase2_val, out wtBase_Data2);

                    if (wtBase0_convet_resukt && wtBase1_convet_result && wtBase2_convet_result)
                    {
                        Ani_Time_Table_Class.DFlashTiming[loop_index, 0] = wtBase_Data0;
                        Ani_Time_Table_Class.DFlashTiming[loop_index, 1] = wtBase_Data1;
                        Ani_Time_Table_Class.DFlashTiming[loop_index, 2] = wtBase_Data2;
                        loop_index++;
                    }
                }
                //=======================
                //Cycle Data
                //=======================
                SpNodeList = mDoc.SelectNodes("html/" + Node_Select + "/Cycle/sp");
                loop_index = 0;

                // Cycle entries carry only wtBase0, which is stored straight into CycleTiming.
                foreach (XmlNode MyNode in SpNodeList)
                {
                    int wtBase_Data = 0;
                    wtbase0_val = MyNode.Attributes["wtBase0"].Value;

                    if (int.TryParse(wtbase0_val, out wtBase_Data))
                    {
                        Ani_Time_Table_Class.CycleTiming[loop_index] = wtBase_Data;
                        loop_index++;
                    }
                }
            }
            catch (Exception) 
            {
                // Nothing is rolled back here, so the tables may be partly updated when 0 is
                // returned.
                outval = 0;
            }
            
            return outval;
        }
        /// <summary>
        /// Two columns per row, filled from the Breathing sp element's wtBase0 and wtBase1. Both
        /// columns are equal in every initial row.
        /// </summary>
        public static int[,] PluseTiming = 
        {
            {1600,1600},{1400,1400},{1200,1200},{1000,1000},{900,900},
            {800,800},{700,700},{600,600},{500,500},{400,400}
        };

        //0:wtbase0 Lighting timing
        //1:wtbase1 Lag timing
        //2:wtbase2 off timing
        public static int[,] FlashTiming = 
        {
            {200,300,800},{180,270,720},{160,240,640},{140,210,560},{120,180,480},
            {100,150,400},{90,135,360},{80,120,320},{70,105,280},{60,90,240}
        };

        /// <summary>
        /// Uses the same three-column layout as FlashTiming but is refilled from the DFlash section
        /// instead.
        /// </summary>
        public static int[,] DFlashTiming =
        {
            {200,300,8000},{180,270,720},{160,240,640},{140,210,560},{120,180,480},
            {100,150,400},{90,135,360},{80,120,320},{70,105,280},{60,90,240}
        };

        /// <summary>
        /// One value per row, refilled from each Cycle sp's wtBase0.
        /// </summary>
        public static int[] CycleTiming = 
         {
            1000,900,800,700,600,500,400,300,200,100,
         };

        /// <summary>
        /// Not loaded from XML: this table and the ones below keep these literals unless other code
        /// writes them.
        /// </summary>
        public static int[] WaveTiming = 
        {
            300,250,205,165,130,100,75,55,40,30
        };

        public static int[] StarSlideTiming = 
        {
            230,185,145,110,80,55,35,20,15,10
        };

        //timing, line
        public static int[,] MeteorTiming = 
        {
            {150,1},{130,1},{110,1},{90,2},{70,3},{50,4},{35,6},{20,8},{15,10},{10,11}
        };

        /// <summary>
        /// Holds the same values as StarSlideTiming, RecoverTiming and ColorStackTiming, but it is
        /// a separate array, so changing one leaves the others as they are.
        /// </summary>
        public static int[] ShakingTiming = 
        {
            230,185,145,110,80,55,35,20,15,10
        };

        public static int[] ExplodeTiming = 
        {
           1800,1600,1400,1200,1000,800,700,600,500,400
        };

        public static int[] RecoverTiming = 
        {
            230,185,145,110,80,55,35,20,15,10
        };

        /// <summary>
        /// Same (timing, line) layout as MeteorTiming, and the second column never drops as the
        /// timing shrinks.
        /// </summary>
        public static int[,] DoubleMeteorTiming = 
        {
            {150,2},{130,2},{110,3},{90,3},{70,3},{50,4},{35,10},{20,10},{15,10},{10,11}
        };

        public static int[] ColorStackTiming = 
        {
            230,185,145,110,80,55,35,20,15,10
        };

        public static int[] ColorRainTiming = 
        {
            140,125,110,95,80,70,60,50,40,30
        };
    }

    /// <summary>
    /// Converts between packed 32-bit colours and WPF or System.Drawing colours, and nests the
    /// pattern stepper and its thread runner.
    /// </summary>
    public class RGBAni
    {
        /// <summary>
        /// On little-endian machines BitConverter returns the lowest byte first, so index 0 is blue
        /// and index 2 is red. The top byte is ignored and alpha is forced to 255: 0x80FF8000 gives
        /// an opaque colour with R 0xFF, G 0x80, B 0x00.
        /// </summary>
        public static Color Int_To_MColor(uint Argb)
        {
            Byte[] ArgbValues = BitConverter.GetBytes(Argb);
            return Color.FromArgb(255, ArgbValues[2], ArgbValues[1], ArgbValues[0]);
        }

        /// <summary>
        /// Unlike Int_To_MColor, this keeps byte 3 as alpha, so 0x80FF8000 gives alpha 0x80 and a
        /// value with a zero top byte gives a fully transparent colour.
        /// </summary>
        public static System.Drawing.Color Int_To_DColor(uint Argb)
        {
            Byte[] ArgbValues = BitConverter.GetBytes(Argb);

            return System.Drawing.Color.FromArgb(ArgbValues[3], ArgbValues[2], ArgbValues[1], ArgbValues[0]);
        }

        public static uint Color_To_ARGBInt(System.Drawing.Color color)
        {
            // An A of 128 or more sets the int's sign bit, and the uint cast keeps the bit pattern
            // in the default unchecked context: opaque red gives 0xFFFF0000.
            return (uint)((color.A << 24) | (color.R << 16) | (color.G << 8) | color.B);
        }

        public static uint Color_To_RGBInt(System.Drawing.Color color)
        {
            // Alpha is dropped, so opaque red gives 0x00FF0000. Int_To_DColor turns that back into
            // a transparent colour, while Int_To_MColor turns it into opaque red.
            return (uint)((color.R << 16) | (color.G << 8) | color.B);
        }

        /// <summary>
        /// All seven entries have alpha 0xFF, and the last repeats the first.
        /// </summary>
        public static uint[] mColors =       
        {
            0xFFFF0000, 0xFFFFFF00, 0xFF00FF00, 0xFF00FFFF, 0xFF0000FF, 0xFFFF00FF, 0xFFFF0000
        };


        //Global 
        public class Ani_Pattern_Class
        {
            /// <summary>
            /// Created with a due time and period of -1, so it stays stopped until rescheduled. Its
            /// callback only signals autoEvent.
            /// </summary>
            private System.Threading.Timer Ani_Timer;
            private AutoResetEvent autoEvent = new AutoResetEvent(false);
            /// <summary>
            /// Counts the on/off pairs completed in the current flash burst. AniFlashFun resets it
            /// to 0 after the burst's closing wait.
            /// </summary>
            private int Flash_Step_Count = 0;
            /// <summary>
            /// True while the breath dims toward the To lightness, and false while it brightens
            /// back to From.
            /// </summary>
            private bool Breath_Flag = true;
            /// <summary>
            /// True when the next flash step restores the From colour. False when the next step
            /// waits and then switches to the To lightness.
            /// </summary>
            private bool Flash_Flag = true;

            private HSLColor From_HSL;
            private HSLColor To_HSL;

            /// <summary>
            /// Mode for which Ani_Fun runs Sync_Fun.
            /// </summary>
            public const int Pattern_Sync_Color = 8888;

            //-----------
            public int Mode;
            /// <summary>
            /// Millisecond delays whose meaning depends on Mode; in breath mode, for example,
            /// wtBase0 paces the dimming half and wtBase1 the brightening half.
            /// </summary>
            public int wtBase0 = 1600;
            public int wtBase1 = 1600;
            /// <summary>
            /// Must be nonzero, since breath mode divides by it. Colour cycle divides 30 by it, so
            /// values above 30 also cause a division by zero there. In flash mode it is the number
            /// of flashes per burst, and in colour cycle the hue step in degrees.
            /// </summary>
            public int Steps = 20;
            /// <summary>
            /// Flash mode waits wtBase2 minus wtBase1 after the last flash of a burst.
            /// </summary>
            public int wtBase2 = 0;
            public int Color_index = 0;
            public TimeSpan Start_Timespan;

            /// <summary>
            /// Write-only. Each set builds two separate HSLColor values, one as the fixed start
            /// colour and one as the current output, so setting it also resets the current colour.
            /// The alpha byte is kept through Int_To_DColor.
            /// </summary>
            public uint From_Color
            {
                set
                {
                    From_HSL = new HSLColor(Int_To_DColor(value));
                    Return_HSL = new HSLColor(Int_To_DColor(value));
                    
                }
            }

            /// <summary>
            /// Write-only target colour; unlike From_Color, it leaves the current output colour as
            /// it is.
            /// </summary>
            public uint To_Color
            {
                set
                {
                    To_HSL = new HSLColor(Int_To_DColor(value));
                }
            }

            /// <summary>
            /// Current output colour, changed by each step and handed to Color_Change by Ani_Class.
            /// </summary>
            public HSLColor Return_HSL;

            public Ani_Pattern_Class()
            {
                Ani_Timer = new System.Threading.Timer(TimerCallBack, autoEvent, -1, -1);
            }           

            private void TimerCallBack(object Status)
            {
                ((AutoResetEvent)Status).Set();
            }

            /// <summary>
            /// Runs one step of the current Mode and returns whether stepping should go on. It
            /// returns true for breath, colour cycle, flash, double flash and sync, and false for
            /// still, off and any other value, such as PatternType_Wave (6). Unknown modes leave
            /// Return_HSL unchanged.
            /// </summary>
            public bool Ani_Fun()
            {
                switch (Mode)
                {
                    case Pattern_Comm.PatternType_Breath:
                        AniBreathFun();
                        return true;
                    case Pattern_Comm.PatternType_auto:
                        AniColorCycleFun();
                        return true;
                    case Pattern_Comm.PatternType_Flash:
                    // Both flash types share AniFlashFun, so they differ only in the fields the
                    // caller sets.
                    case Pattern_Comm.PatternType_DFlash:
                        AniFlashFun();
                        return true;
                    case Pattern_Sync_Color:
                        Sync_Fun();
                        return true;
                    case Pattern_Comm.PatternType_Still:
                    case Pattern_Comm.PatternType_off:
                        AniStillFun();
                        return false;
                    default:
                        return false;
                }
            }

            private void AniStillFun()
            {
                // Still and off report the From colour once, because Ani_Fun returns false right
                // after.
                Return_HSL = From_HSL;              
            }

            private void Sync_Fun()
            {
                // Only delays for wtBase0 ms and leaves Return_HSL unchanged, so Ani_Class
                // re-sends the same colour once per period.
                SpinWait.SpinUntil(() => false, wtBase0);
            }

            /// <summary>
            /// Spreads half of wtBase0 or wtBase1 over Steps steps in integer arithmetic. 1600 and
            /// 20 give 1600/2/20 = 40 ms per step, so the half takes about 800 ms, while 30 and 20
            /// give 15/20 = 0, which means no wait.
            /// </summary>
            private int GetBreathStep_Time(bool Breath)
            {
                int Timing = 0;
                if (Breath)
                {                   
                    Timing = wtBase0 / 2 / Steps;
                }
                else
                {                    
                    Timing = wtBase1 / 2 / Steps;

                }
                return Timing;
            }

            /// <summary>
            /// The same step is used for dimming and brightening, so each direction takes about
            /// Steps steps; lightness 0.8 and 0.2 with 20 steps give 0.03 per step.
            /// </summary>
            private double GetBreathStep_value()
            {                
                return ((Math.Abs(From_HSL.Lightness - To_HSL.Lightness)) / (Steps));                
            }

            /// <summary>
            /// Computed like GetBreathStep_value, but from saturation.
            /// </summary>
            private double GetBreathSaturation_Value()
            {
                return ((Math.Abs(From_HSL.Saturation - To_HSL.Saturation)) / (Steps));               
            }

            /// <summary>
            /// Each call performs one step of the two-phase cycle chosen by Breath_Flag, then
            /// blocks for that step's delay. The flag flips when a phase reaches its end, with a
            /// hold of wtBase0/5 at the dim end and wtBase1/5 at the bright end.
            /// </summary>
            private void AniBreathFun()
            {
                double step_val = 0;
                int step_time = 0;

                if (Breath_Flag)
                {
                    if (Return_HSL.Lightness > To_HSL.Lightness)
                    {
                        #region Breath Mode
                        step_val = GetBreathStep_value();
                        // Lightness is set to 0 when a full step would cross zero. Otherwise the
                        // last step may land up to one step below the To lightness: 0.21 minus
                        // 0.03 gives 0.18 against 0.2, and the next call switches direction.
                        if (Return_HSL.Lightness > step_val)
                        {
                            Return_HSL.Lightness -= step_val;

                        }
                        else
                        {
                            Return_HSL.Lightness = 0;
                        }
                        step_time = GetBreathStep_Time(Breath_Flag);                       
                        #endregion
                    }
                    else
                    {
                        Breath_Flag = false;
                        step_time = wtBase0 / 5;
                    }
                }
                else
                {
                   
                    if (Return_HSL.Lightness < From_HSL.Lightness)
                    {
                        Return_HSL.Lightness += GetBreathStep_value();
                        // Brightening stops at the lightness of the From colour.
                        if(Return_HSL.Lightness>From_HSL.Lightness)
                        {
                            Return_HSL.Lightness = From_HSL.Lightness;
                        }
                        step_time = GetBreathStep_Time(Breath_Flag);
                    }
                    else
                    {
                        // Snaps back exactly to the From colour, so rounding from repeated steps
                        // does not build up across cycles.
                        Return_HSL = From_HSL;
                        Breath_Flag = true;
                        step_time = wtBase1 / 5;
                    }
                   
                }              

                // The condition is never true, so this just blocks the animation thread for
                // step_time ms before Ani_Class sends the colour.
                SpinWait.SpinUntil(() => false, step_time);              
            }

            private void AniColorCycleFun()
            {

                // Steps 20 gives 30/20 = 1, a wait of wtBase0 ms per 20-degree step. Steps 10
                // gives 30/10 = 3, a wait of wtBase0/3.
                SpinWait.SpinUntil(() => false, wtBase0 / (30 / Steps));

                Return_HSL.Hue += Steps;
                // The reset happens only when the hue equals 360 exactly; with Steps 20 and a
                // starting hue of 0, that is after 18 steps.
                if (Return_HSL.Hue == 360)
                {
                    // Rebuilds From_HSL and Return_HSL from the From colour's ARGB value,
                    // restarting the cycle at the original hue.
                    From_Color = Color_To_ARGBInt(From_HSL.Color);
                    Return_HSL = From_HSL;
                }
            }

            /// <summary>
            /// Steps periods of wtBase1, for example 300 and 20 give 6000.
            /// </summary>
            private int Get_Flah_Off_Timer()
            {
                return wtBase1 * Steps;
            }

            /// <summary>
            /// Each call is a half-step that either shows the From colour or, after wtBase0 ms,
            /// switches to the To lightness. With Steps 2 and 200, 300, 800 the sequence is: From
            /// at once, To after 200, From after 100 more, To after 200, then a 500 ms closing
            /// wait. This needs wtBase0 ≤ wtBase1 ≤ wtBase2: a difference of -1 waits forever, and
            /// a lower one makes SpinUntil throw.
            /// </summary>
            private void AniFlashFun()
            {

                if (Flash_Step_Count < Steps)
                {
                    if (Flash_Flag)
                    {
                        if (Flash_Step_Count != 0)
                        {
                            // The first From colour of a burst is shown without a wait; later ones
                            // wait out the rest of the wtBase1 period.
                            SpinWait.SpinUntil(() => false, wtBase1 - wtBase0);
                        }
                       Return_HSL= From_HSL;
                        Flash_Flag = false;
                    }
                    else
                    {
                        SpinWait.SpinUntil(() => false, wtBase0);
                        // Only lightness is replaced, so hue and saturation stay those of the From
                        // colour.
                        Return_HSL.Lightness = To_HSL.Lightness;
                        Flash_Flag = true;
                        Flash_Step_Count++;
                    }
                }
                else
                {
                    SpinWait.SpinUntil(() => false, wtBase2 - wtBase1);
                    // Ani_Class re-sends the unchanged colour after this wait, before the next
                    // call restarts the burst.
                    Flash_Step_Count = 0;
                }
            }
        }



        /// <summary>
        /// Runs an Ani_Pattern_Class on a background thread, which does not keep the process alive,
        /// and reports each step through Color_Change.
        /// </summary>
        public class Ani_Class
        {
            /// <summary>
            /// Set by Start_Ani and read by the loop thread on each step.
            /// </summary>
            private Ani_Pattern_Class Pattern_obj;
            /// <summary>
            /// Loop condition for the thread; clearing it ends the loop after the step in progress.
            /// </summary>
            public bool Ani_flag;
            private Thread Ani_Thread;

            /// <summary>
            /// Receives a copy of Return_HSL, boxed as object.
            /// </summary>
            public delegate void Color_Change_delegate(object Color_value);
            public delegate void TimeEvent_delegate();

            public event Color_Change_delegate Color_Change;
            public event TimeEvent_delegate TimeEvent_Fun;

            public Ani_Class()
            {
                Ani_Thread = new Thread(Ani_Fun);
                Ani_Thread.IsBackground = true;
            }

            /// <summary>
            /// Stores the pattern and aborts any thread still running, then waits 50 ms. It then
            /// always starts a fresh background thread with Ani_flag set.
            /// </summary>
            public void Start_Ani(Ani_Pattern_Class mArgs)
            {
                Pattern_obj = mArgs;
                if (Ani_Thread != null) 
                {
                    if (Ani_Thread.IsAlive)
                    {
                        Ani_Thread.Abort();
                        Ani_Thread = null;
                        SpinWait.SpinUntil(() => false, 50);
                    }

                }

                Ani_flag = true;
                Ani_Thread = new Thread(Ani_Fun);
                Ani_Thread.IsBackground = true;
                Ani_Thread.Start();
            }

            public void Stop_Ani()
            {
                // Clearing the flag before aborting also ends the loop at its next check.
                Ani_flag = false;
                if (Ani_Thread != null)
                { 
                    if (Ani_Thread.IsAlive)
                    {
                        Ani_Thread.Abort();
                        Ani_Thread = null;
                    }
                }
            }

            /// <summary>
            /// Records the start time, then alternates pattern steps with Color_Change calls.
            /// Handlers run synchronously on this thread, so their time adds to each step. A step
            /// that returns false sends the colour once more and stops, and a missing handler also
            /// stops the loop. Any exception, such as a division by zero or a bad wait, ends the
            /// thread quietly.
            /// </summary>
            private void Ani_Fun()
            {
                try
                {
                // Stores the current local time as a TimeSpan of ticks, once per run, on the
                // pattern object.
                Pattern_obj.Start_Timespan= System.TimeSpan.FromTicks(System.DateTime.Now.Ticks);

                    while (Ani_flag)
                    {
                        if (Pattern_obj.Ani_Fun())
                        {
                            if (Color_Change != null)
                            {
                                Color_Change(Pattern_obj.Return_HSL);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (Color_Change != null)
                            {
                                Color_Change(Pattern_obj.Return_HSL);
                            }
                            break;
                        }
                    }               
                }
                catch (Exception)
                {
                } 
            }
        }
    }
}
