using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Shell.Extensions;

/// <summary>
/// Interaction logic for ExtensionsPage.xaml
/// </summary>
public partial class ExtensionsPage : WizardPage
{
    public ExtensionsPage()
    {
        InitializeComponent();
    }
}
