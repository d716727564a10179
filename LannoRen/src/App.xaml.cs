using System.Windows;

namespace LannoRen;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
