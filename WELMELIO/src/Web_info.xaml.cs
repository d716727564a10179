using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// Shows the vendor web page that MainWindow checks for (Load_Lib) before it navigates here,
    /// when no device was found.
    /// </summary>
    public partial class Web_info : Page
    {
        public Web_info()
        {
            InitializeComponent();
        }
    }
}
