using System.Windows;

namespace solroFen.Studio.Core.DomainExplorer;

public partial class DataSourceSettingsForm
{
  private readonly DataSourceSettingsViewModel _viewModel;

  public DataSourceSettingsForm(DataSourceSettingsViewModel viewModel)
  {
    InitializeComponent();
    DataContext = viewModel;
    _viewModel = viewModel;
    // PasswordBox.Password cannot be bound, so it is copied in here and copied back in the handler.
    PasswordBox.Password = viewModel.Password;
  }

  private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
  {
    _viewModel.Password = PasswordBox.Password;
  }
}
