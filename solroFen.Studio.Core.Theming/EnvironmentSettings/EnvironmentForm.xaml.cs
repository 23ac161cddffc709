/*
 * Shows a settings page as a WPF user control backed by a view model passed to its constructor.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.Theming.EnvironmentSettings;

/// <summary>
/// Environment page of settings.
/// </summary>
public partial class EnvironmentForm : UserControl
{
    public EnvironmentForm(EnvironmentFormViewModel viewModel)
    {
        InitializeComponent();
        // Data bindings on this control and its children resolve against this view model.
        DataContext = viewModel;
    }
}
