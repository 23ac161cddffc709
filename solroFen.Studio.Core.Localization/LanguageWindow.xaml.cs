/*
 * Code-behind for the modal language editor dialog: it focuses the language code box on load,
 * closes with a true result on save, and selects a text box's contents when it gains focus unless
 * it is read-only.
 */
using solroFen.Studio.Core.Contract.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Localization
{
    public partial class LanguageWindow : StudioWindow
    {
        public LanguageWindow()
        {
            InitializeComponent();
            Loaded += LanguageWindow_Loaded;
        }

        private void LanguageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(LanguageCodeTextBox);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The caller copies the text boxes back into the view model only when ShowDialog
            // returns true.
            DialogResult = true;
        }

        private void SelectAllText(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox textBox && !textBox.IsReadOnly)
            {
                textBox.SelectAll();
            }
        }
    }
}
