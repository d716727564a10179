/*
 * A UserControl with no logic of its own; the constructor only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Update_Center
{
    /// <summary>
    /// Interaction logic for up_spinner.xaml
    /// </summary>
    public partial class Up_Spinner : UserControl
    {
        public Up_Spinner()
        {
            InitializeComponent();
        }
    }
}
