/*
 * A page that lists the names returned by Tool_Fun.Get_All_Lib_info as white, size-30 text blocks,
 * rebuilt each time the page loads.
 */
using GCC_Main_COMM_Fun;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Update_Center
{
    /// <summary>
    /// Interaction logic for Installed_Page.xaml
    /// </summary>
    public partial class Installed_Page : Page
    {
        public List<string> Lib_info_list = new List<string>();
        public Installed_Page()
        {
            InitializeComponent();
        }
        private void Show_Lib_info()
        {
            // The public list is replaced rather than appended to, and the panel is cleared first,
            // so a reload rebuilds the entries without duplicates.
            Lib_info_list=Tool_Fun.Get_All_Lib_info();
            Lib_List_Panel.Children.Clear();

            foreach (string Lib_Name in Lib_info_list)
            {
                TextBlock Lib_Text = new TextBlock();
                Lib_Text.Text = Lib_Name;
                Lib_Text.FontSize=30;
                Lib_Text.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                Lib_List_Panel.Children.Add(Lib_Text);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, for example when the page is navigated back to, so
            // the list is rebuilt on each load.
            Show_Lib_info();
        }
    }
}
