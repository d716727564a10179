/*
 * Builds a two-column grid of buttons, one per item in Pattern_List_Property, with each button
 * bound to its Pattern_Info for images, label, tag and enabled state. At most twelve buttons (six
 * rows of two) show at a time. Next_but switches between the page starting at index 0 and the page
 * starting at index 12, and its Uid records which page comes next. Clicking a pattern button marks
 * that item selected and then raises the bubbling OnRGBPatternChange event with the item's pattern
 * number. Create_Button copies the current language resource into each item, so Set_Lang has to
 * run before the list is assigned for the items to receive it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Markup;

using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Pattern_But_Usercontrol
{
    /// <summary>
    /// Pattern_Area.xaml 的互動邏輯
    /// </summary>
    public partial class Pattern_ButUserControl : UserControl
    {
        /// <summary>
        /// Only assigning a new collection triggers the rebuild here; Create_Button is what turns
        /// items into buttons.
        /// </summary>
        public ObservableCollection<Pattern_Info> Pattern_List_Property
        {
            get { return this.Pattern_ListProperty; }
            set
            {
                this.Pattern_ListProperty = value; 
                Create_Button();
            }
        }

        /// <summary>
        /// Set_Title makes this Title_Text's DataContext and sets its font size and text.
        /// </summary>
        public Font_Fun F1 = new Font_Fun();
        public Font_Fun FB = new Font_Fun();
        /// <summary>
        /// These are placement cursors shared across calls to Add_To_Grid. Row_index must be reset
        /// to 0 before each refill, as Create_Button and Show_But_in_Grid both do.
        /// </summary>
        int Col_index = 0, Row_index = 0;
        private ObservableCollection<Pattern_Info> Pattern_ListProperty = new ObservableCollection<Pattern_Info>();
        /// <summary>
        /// Holds buttons in the same order as Pattern_List_Property, so index i in both lists means
        /// the same item; Add_To_Grid depends on this.
        /// </summary>
        private  List<Button> Adv_Pattern_But_List = new List<Button>();
        Lang Lang_Obj = new Lang();

        /// <summary>
        /// Holds the culture name set by Set_Lang; "es-ES" gets a smaller title font.
        /// </summary>
        string CurrentUICulture = "en-US";

        public Pattern_ButUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the control itself as DataContext only when none was set or inherited, so a
        /// DataContext from outside is kept. Exceptions from Set_Title are swallowed.
        /// </summary>
        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                this.DataContext = this;
            }
            try
            {
                Set_Title();
            }
            catch (Exception )
            {

            }
        }

        // 自行定義事件程序
        public event PatternChangeEventHandler OnRGBPatternChange
        {
            // Backed by a routed event, so handlers attached on ancestor elements also receive it
            // as it bubbles up.
            add { AddHandler(OnRGBPatternChangeEvent, value); }
            remove { RemoveHandler(OnRGBPatternChangeEvent, value); }
        }
        public static readonly RoutedEvent OnRGBPatternChangeEvent
        = EventManager.RegisterRoutedEvent("OnRGBPatternChange",
                                            RoutingStrategy.Bubble,
                                            typeof(PatternChangeEventHandler),
                                            typeof(Pattern_ButUserControl));
        /// <summary>
        /// Sends the event with this control as Source and the number in Pattern_Type.
        /// </summary>
        void RaiseUserEvent(int Type)
        {
            PatternEvent Event_Args = new PatternEvent(OnRGBPatternChangeEvent, this);
            Event_Args.Pattern_Type = Type;
            RaiseEvent(Event_Args);
        }

        /// <summary>
        /// Next_but's Uid selects the page. "0" shows the page starting at index 12, and "1" shows
        /// the page starting at index 0. A non-numeric Uid does nothing.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (int.TryParse(((Button)sender).Uid, out int Uid))
                {
                    Show_But_in_Grid(Uid);
                }
        
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// For example, with 20 items and Uid 0, Start_Index becomes 12, indices 12 to 19 fill rows
        /// 0 to 3, and the arrow flips to up with Uid "1". Any other Uid keeps Start_Index 0 and
        /// leaves the arrow unchanged.
        /// </summary>
        private void Show_But_in_Grid(int Uid)
        {
            int Start_Index = 0;
            switch (Uid)
            {
                case 0:
                    {
                        Start_Index = 12;
                        Next_but.Background = FindResource("Up_but_Default") as ImageBrush;
                        Next_but.Foreground = FindResource("Up_but_Click") as ImageBrush;
                        Next_but.BorderBrush = FindResource("Up_but_Hover") as ImageBrush;
                        Next_but.Uid = "1";
                        break;
                    }
                case 1:
                    {
                        Start_Index = 0;
                        Next_but.Background = FindResource("Down_but_Default") as ImageBrush;
                        Next_but.Foreground = FindResource("Down_but_Click") as ImageBrush;
                        Next_but.BorderBrush = FindResource("Down_but_Hover") as ImageBrush;
                        Next_but.Uid = "0";
                        break;
                    }
                default:
                    break;
            }
            // Without this reset, the new page would continue below the old rows and run into the
            // six-row limit at once.
            Row_index = 0;
            But_Area_Grid.Children.Clear();
            // The loop runs to the end of the list. On the first page, Add_To_Grid places nothing
            // once six rows are full, so items from index 12 on are skipped there.
            for (int i = Start_Index; i < Pattern_List_Property.Count; i++)
            {
               
                Add_To_Grid(i);
            }
        }

        /// <summary>
        /// Configures the title only once: after F1 is the DataContext, later calls change nothing.
        /// If the key is missing, F1 keeps its text. If anything throws, the English literal is
        /// written straight to Title_Text.
        /// </summary>
        private void Set_Title()
        {
            try
            {
                if (Title_Text.DataContext != F1)
                {
                    Title_Text.DataContext = F1;
                    // Spanish gets 22 instead of 24.
                    if (CurrentUICulture == "es-ES")
                    {
                        F1.FontSize = 22;
                    }
                    else
                    {
                        F1.FontSize = 24;
                    }
                    if (Lang_Obj.Lang_Resource != null && Lang_Obj.Lang_Resource["SELECT LED EFFECT"] != null)
                    {
                        F1.Text_value = Lang_Obj.Lang_Resource["SELECT LED EFFECT"] as string;
                    }
                }

            }
            catch (Exception )
            {
                Title_Text.Text = "SELECT LED EFFECT";
            }
        }

        /// <summary>
        /// Only stores the culture and reloads the resource. It calls neither Create_Button nor
        /// Set_Title, so buttons and a title that already exist are not rebuilt by this call.
        /// </summary>
        public void Set_Lang(string mCurrentUICulture)
        {
            CurrentUICulture = mCurrentUICulture;
            if (Lang_Obj == null)
            {
                Lang_Obj = new Lang();
            }
            Lang_Obj.Set_Lang_File_Resource(mCurrentUICulture);
        }

        /// <summary>
        /// Rebuilds everything from scratch: clears the grid and the button list, creates one
        /// button per item in list order, and places each through Add_To_Grid. Any exception ends
        /// the rebuild silently, which can leave it only partly built.
        /// </summary>
        public void Create_Button()
        {
            try
            {
                But_Area_Grid.Children.Clear();
                Adv_Pattern_But_List.Clear();
                Row_index = 0;
                for (int i = 0; i < Pattern_List_Property.Count; i++)
                {
                    // Each item receives whatever resource the last Set_Lang loaded.
                    Pattern_List_Property[i].Lang_Resource = Lang_Obj.Lang_Resource;
                    Button temp = new Button();
                    temp.Click += new RoutedEventHandler(Temp_ADV_PBut_Click);

                    // These bindings name no source, so they resolve against the DataContext set
                    // further down, which is this item. The three brushes carry the default, click
                    // and hover images, the same trio Next_but uses.
                    temp.SetBinding(Control.BackgroundProperty, new Binding("Default_Image"));
                    temp.SetBinding(Control.ForegroundProperty, new Binding("Click_Image"));
                    temp.SetBinding(Control.BorderBrushProperty, new Binding("Hover_Image"));
                    // Tag carries PatternType; the click handler parses it back into an int.
                    temp.SetBinding(FrameworkElement.TagProperty, new Binding("PatternType"));
                    temp.SetBinding(ContentControl.ContentProperty, new Binding("PatternName"));
                    // The selected effect's button is disabled; the others stay enabled.
                    temp.SetBinding(IsEnabledProperty, new Binding("IsSelected") { Converter = new Not_Converter() });
                    // Names longer than five characters get 20 instead of 24. A null PatternName
                    // throws here, and the catch ends the whole rebuild.
                    if (Pattern_List_Property[i].PatternName.Length > 5)
                    {
                        temp.FontSize = 20;
                    }
                    else
                    {
                        temp.FontSize = 24;
                    }
                    {
                        // The button must be in Adv_Pattern_But_List before Add_To_Grid(i), which
                        // reads Adv_Pattern_But_List[i].
                        temp.DataContext = Pattern_List_Property[i];
                        temp.Style = FindResource("Pattern_But_Style") as System.Windows.Style;
                        Adv_Pattern_But_List.Add(temp);
                        Add_To_Grid(i);
                    }
   
                }
                // Twelve is one full page, two columns by six rows; more need the second page.
                if (Pattern_List_Property.Count > 12)
                {
                    // Starts on the first page with the down arrow and Uid "0", matching case 1 of
                    // Show_But_in_Grid.
                    Next_but.Background = FindResource("Down_but_Default") as ImageBrush;
                    Next_but.Foreground = FindResource("Down_but_Click") as ImageBrush;
                    Next_but.BorderBrush = FindResource("Down_but_Hover") as ImageBrush;
                    Next_but.Uid = "0";
                    Next_but.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    Next_but.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Selects every item whose PatternType matches and clears all others, so through
        /// Not_Converter each matching button is disabled. If nothing matches, all items are
        /// cleared. No event is raised here.
        /// </summary>
        public void Set_But_Selected( int PatternType)
        {
            try
            {
                for (int i = 0; i < Pattern_List_Property.Count; i++)
                {
                    if (PatternType == Pattern_List_Property[i].PatternType)
                    {
                        Pattern_List_Property[i].IsSelected = true;
                        if (i >= 12)
                        {

                        }
                    }
                    else
                    {
                        Pattern_List_Property[i].IsSelected = false;
                    }
                }
                
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// The column comes from the parity of Index: even indices go to column 0 and odd ones to
        /// column 1. For example, Index 5 gives (6 % 2) = 0, so column 1, and the row then
        /// advances. Pages must start at an even index to line up. Once six rows are full, nothing
        /// is added; the method only makes Next_but visible with Uid "0".
        /// </summary>
        private void Add_To_Grid(int Index)
        {
            try
            {
                if (Row_index < 6)
                {
                    if (((Index + 1) % 2) == 1)
                    {
                        Col_index = 0;
                    }
                    else
                    {
                        Col_index = 1;
                    }
                    Grid.SetColumn(Adv_Pattern_But_List[Index], Col_index);
                    Grid.SetRow(Adv_Pattern_But_List[Index], Row_index);
                    But_Area_Grid.Children.Add(Adv_Pattern_But_List[Index]);
                    if (Col_index == 1)
                    {
                        Row_index++;
                    }
                }
                else
                {
                    if (Next_but.Visibility != Visibility.Visible)
                    {
                        Next_but.Uid = "0";
                        Next_but.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Only a numeric Tag updates the selection and raises the event. The selection is updated
        /// first, so handlers see the new state.
        /// </summary>
        void Temp_ADV_PBut_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(((Button)sender).Tag.ToString(), out int Temp))
            {
                try
                {
                    Set_But_Selected(Temp);
                    RaiseUserEvent(Temp);
                }
                catch (Exception )
                {
                }
            }
        }

        /// <summary>
        /// Args must hold a boxed int; any other value makes the cast throw.
        /// </summary>
        public void Event_Thread(object Args)
        {
            RaiseUserEvent((int)Args);
        }

        /// <summary>
        /// Inverts a bool, so a button is enabled while its item is not selected.
        /// </summary>
        private class Not_Converter : IValueConverter
        {
            /// <summary>
            /// Expects a bool; null or any other type makes the cast throw. ConvertBack inverts in
            /// the same way.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(bool)value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(bool)value;
            }
        }
      
        }
}
