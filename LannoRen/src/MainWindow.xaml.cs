using System.Windows;
using LannoRen.ViewModels;

namespace LannoRen;

/// <summary>
/// The find page: totals and per-app list of the cloud statistics, bound to a FindPageViewModel.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        DataContext = new FindPageViewModel();
    }
}
