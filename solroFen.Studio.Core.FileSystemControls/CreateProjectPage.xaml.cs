using System.Windows;
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// First page of the create-project wizard: project type, name and location of the new solution.
/// Its DataContext is a <see cref="CreateProjectPageViewModel"/>.
/// </summary>
public partial class CreateProjectPage : WizardPage
{
    public CreateProjectPage()
    {
        InitializeComponent();
    }

    private void WizardPage_Loaded(object sender, RoutedEventArgs e)
    {
        // The name is typed first; its proposed text is selected so typing replaces it.
        ProjectNameTextBox.Focus();
        ProjectNameTextBox.SelectAll();
    }
}
