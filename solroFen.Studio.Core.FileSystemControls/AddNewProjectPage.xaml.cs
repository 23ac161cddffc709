using System.Windows;
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// Page of the add-new-project wizard: project type, name and location of a project added to the
/// open solution. Its DataContext is an <see cref="AddNewProjectPageViewModel"/>.
/// </summary>
public partial class AddNewProjectPage : WizardPage
{
    public AddNewProjectPage()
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
