using System.Windows;

namespace WELMELIO
{
    public partial class App : Application
    {
    }
}
