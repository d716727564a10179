/*
 * A page whose content lives entirely in its XAML; the code-behind only builds the component.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using System.Windows;
using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// Update_Page.xaml 的互動邏輯
    /// </summary>
    public partial class Update_Page : Page
    {
        public Update_Page()
        {
            InitializeComponent();
        }
    }
}
