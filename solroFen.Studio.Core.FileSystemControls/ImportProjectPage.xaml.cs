using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// First page of the import wizards: the project to import and the new solution. Its DataContext
/// is an <see cref="ImportProjectPageViewModel"/>.
/// </summary>
public partial class ImportProjectPage : WizardPage
{
    public ImportProjectPage()
    {
        InitializeComponent();
    }
}
