using System.Windows;
using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// Interaction logic for Loading_Page.xaml
    /// </summary>
    public partial class Loading_Page : Page
    {
        /// <summary>
        /// Both text blocks start empty in the XAML; nothing here fills them.
        /// </summary>
        public Loading_Page()
        {
            InitializeComponent();
        }
    }
}
