/*
 * Hosts the what's-new view: its constructor loads the markup, then binds the view to the given
 * view model.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell.WhatsNew;

/// <summary>
/// Interaction logic for WhatsNewView.xaml
/// </summary>
public partial class WhatsNewView : UserControl
{
    public WhatsNewView(WhatsNewViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
