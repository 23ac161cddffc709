using System.Windows.Controls;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// The settings of a mobile project; its DataContext is a <see cref="ProjectSettingsViewModel"/>.
/// </summary>
public partial class ProjectSettingsForm : UserControl
{
    public ProjectSettingsForm()
    {
        InitializeComponent();
    }
}
