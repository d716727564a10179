/*
 * A user control whose look is defined in its XAML; the code-behind only builds the component and
 * has an empty Loaded handler.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace WELMELIO
{
    /// <summary>
    /// Spinner.xaml 的互動邏輯
    /// </summary>
    public partial class Spinner : System.Windows.Controls.UserControl
    {
        public Spinner()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
