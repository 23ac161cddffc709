/*
 * Code-behind for a wizard page that collects a web service URL, user name and password. The URL
 * and user are kept in application settings: they are filled in when the page loads, then written
 * back and saved when it unloads. The password is never written to settings; it is only copied
 * into the page's WebservicePageViewModel.
 */
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Shell.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Shell.Wizards
{
    public partial class WebservicePage : WizardPage
    {
        public WebservicePage()
        {
            InitializeComponent();
        }

        private void WizardPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The URL box gets keyboard focus so the user can type immediately.
            WebserviceUrlTextBox.Focus();
            WebserviceUrlTextBox.SelectAll();
            WebserviceUrlTextBox.Text = Settings.Default.WebserviceUrl;
            WebserviceUserTextBox.Text = Settings.Default.WebserviceUser;
        }

        private void WizardPage_Unloaded(object sender, RoutedEventArgs e)
        {
            Settings.Default.WebserviceUrl = WebserviceUrlTextBox.Text;
            Settings.Default.WebserviceUser = WebserviceUserTextBox.Text;
            // Save persists the values, so the next load shows what was last entered.
            Settings.Default.Save();
        }

        private void SelectAllText(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Read-only boxes keep their current selection when they gain focus.
            if (sender is TextBox textBox && !textBox.IsReadOnly)
            {
                textBox.SelectAll();
            }
        }

        private void WebservicePasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Changes made while the password box lacks focus are ignored, and nothing is copied
            // if the data context is not a WebservicePageViewModel.
            if (DataContext is WebservicePageViewModel viewModel && WebservicePasswordBox.IsFocused)
            {
                viewModel.Password = WebservicePasswordBox.Password;
            }
        }
    }
}
