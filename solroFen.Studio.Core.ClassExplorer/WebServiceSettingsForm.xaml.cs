/*
 * Settings dialog that binds to its view model and mirrors the password box into it by hand.
 */
namespace solroFen.Studio.Core.ClassExplorer;

public partial class WebServiceSettingsForm
{
    private readonly WebServiceSettingsViewModel _viewModel;

    public WebServiceSettingsForm(WebServiceSettingsViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        _viewModel = viewModel;
        // A WPF PasswordBox cannot be data-bound, so the stored password is copied in here.
        PasswordBox.Password = viewModel.Password;
    }

    private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
    {
        _viewModel.Password = PasswordBox.Password;
    }
}
