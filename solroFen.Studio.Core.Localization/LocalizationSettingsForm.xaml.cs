/*
 * Code-behind for the localization options page: it binds to the injected
 * LocalizationSettingsViewModel and forwards routed delete command handlers and list item mouse
 * events to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Localization
{
    /// <summary>
    /// Interaction logic for LocalizationSettingsForm.xaml
    /// </summary>
    public partial class LocalizationSettingsForm : UserControl
    {
        private readonly LocalizationSettingsViewModel _viewModel;

        public LocalizationSettingsForm(LocalizationSettingsViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        private void Delete(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.Delete();
        }

        private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete stays disabled until at least one language row is selected.
            e.CanExecute = _viewModel.CanDelete();
        }

        private void EditSelectedItem(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListViewItem item)
            {
                // Only items whose data context is a LanguageViewModel open the edit dialog; other
                // senders are ignored.
                if (item.DataContext is LanguageViewModel language)
                {
                    _viewModel.Edit(language);
                }
            }
        }
    }
}
