/*
 * Shows the custom property editor bound to the given page view model and, once loaded, selects
 * and focuses the name box so typing replaces the name.
 */
using System.Windows;
using System.Windows.Controls;


namespace solroFen.Studio.Core.Properties.CustomProperties
{
    /// <summary>
    /// Interaction logic for EditCustomPropertyPage.xaml
    /// </summary>
    public partial class EditCustomPropertyPage : Page
    {
        public EditCustomPropertyPage(CustomPropertyPageViewModel viewModel)
        {
            InitializeComponent();
            
            DataContext = viewModel;

            // Focus is set on Loaded because the box cannot take focus before it is displayed.
            Loaded += EditCustomPropertyPage_Loaded;
        }

        private void EditCustomPropertyPage_Loaded(object sender, RoutedEventArgs e)
        {
            NameTextBox.SelectAll();
            NameTextBox.Focus();
            System.Windows.Input.Keyboard.Focus(NameTextBox);
        }
    }
}
