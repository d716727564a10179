using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ExtLIB_Loader_Lib;
using GCC_Main_COMM_Fun;
using LorroRen;

namespace WELMELIO
{
    /// <summary>
    /// The home page: one card per device, with its name, a button per capability it has and an
    /// Update button. A button raises Card_Event with its capability and the card's device.
    /// </summary>
    public partial class Device_Card_Page : Page
    {
        public event Delegate_Fun_Class.Card_Page_Event_delegate Card_Event;

        public Device_Card_Page()
        {
            InitializeComponent();
        }

        public void Ini_Card_Page(List<Device_Info_Class> Device_List)
        {
            Card_Panel.Children.Clear();
            foreach (Device_Info_Class Device in Device_List)
            {
                StackPanel Card = new StackPanel();
                Card.Margin = new Thickness(10);
                Card.Width = 200;
                Card.Children.Add(new TextBlock { Text = Device.Device_Cap.Device_Desp_Name, FontSize = 16, Margin = new Thickness(0, 0, 0, 10) });
                // Every card ends with the Update button, whether or not the device reports the
                // update capability.
                List<Capability_Keys> Caps = Device_Info_Class.Get_Device_Cap_List(Device.Device_Cap);
                Caps.Remove(Capability_Keys.Cap_Update);
                Caps.Add(Capability_Keys.Cap_Update);
                foreach (Capability_Keys Cap in Caps)
                {
                    Card.Children.Add(Create_Card_Button(Cap, Device.Device_Cap));
                }
                Card_Panel.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Margin = new Thickness(5), Child = Card });
            }
        }

        private Button Create_Card_Button(Capability_Keys Cap, Device_Capability_Desp Device_Cap)
        {
            Button Card_Button = new Button();
            Card_Button.Content = Device_Info_Class.Get_Cap_Desp(Cap);
            Card_Button.Margin = new Thickness(0, 2, 0, 2);
            Card_Button.Click += delegate (object sender, RoutedEventArgs e)
            {
                Card_Event?.Invoke(Cap, Device_Cap);
            };
            return Card_Button;
        }
    }
}
