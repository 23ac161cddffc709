using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell.ExportSettings;

/// <summary>
/// The export page of the options.
/// </summary>
public partial class ExportSettingsProvider : UserControl
{
    public ExportSettingsProvider(ExportSettingsProviderViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
