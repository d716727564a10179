/*
 * A message dialog that shows text in one of two button panels and reports the pressed button
 * through DialogResult; it can be dragged by its title bar. Callers call Set_Msg to pick the panel
 * before calling ShowDialog. Button_Click reads a BTN_TYPE number from the clicked button's Uid
 * and maps it to true, false or no result before closing.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Update_Center
{
    /// <summary>
    /// Interaction logic for Desp_msg.xaml
    /// </summary>
    public partial class Desp_msg : Window
    {
        public Desp_msg()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A button's Uid must parse as an int holding a BTN_TYPE value. If it doesn't parse,
            // the click does nothing and the window stays open.
            Button Msg_But = (Button)sender;
            int Value=0;
            if(int.TryParse(Msg_But.Uid,out Value))
            {
                switch(Value)
                {
                    case (int)BTN_TYPE.Yes:
                        DialogResult = true;
                        break;
                    case (int)BTN_TYPE.OK:
                        DialogResult = true;
                        break;
                    case (int)BTN_TYPE.No:
                        DialogResult = false;
                        break;
                }
                // A parsed value that matches no case still closes the window but leaves
                // DialogResult unset.
                Close();
            }

        }
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held down, which is why it is called
            // from MouseLeftButtonDown.
            this.DragMove();
        }

        /// <summary>
        /// Set_But 0 shows Msg_text in the OK panel and 1 in the Yes/No panel. Any other value
        /// leaves both panels as they were.
        /// </summary>
        public void Set_Msg(string Msg_text,int Set_But)
        {
            // Only the matching panel's text block is filled and made visible, so one panel shows
            // at a time.
            switch (Set_But)
            {
                case (int)MSG_TYPE.EXIT:
                    Desp_info_Text.Text = Msg_text;
                    Exit_Grid.Visibility = Visibility.Visible;
                    YesNo_Grid.Visibility = Visibility.Hidden;
                    break;
                case (int)MSG_TYPE.YES_NO:
                    YES_NO_Desp.Text = Msg_text;
                    Exit_Grid.Visibility = Visibility.Hidden;
                    YesNo_Grid.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
