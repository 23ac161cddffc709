/*
 * Shows the options pages bound to the view model; OK sets DialogResult to true, which closes the
 * modal window and makes ShowDialog return true.
 */
using solroFen.Studio.Core.Contract.Controls;
using System.Windows;

namespace solroFen.Studio.Core.Shell.Options;

/// <summary>
/// Interaction logic for OptionsWindow.xaml
/// </summary>
public partial class OptionsWindow : StudioWindow
{
    public OptionsWindow(OptionsWindowViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
}
