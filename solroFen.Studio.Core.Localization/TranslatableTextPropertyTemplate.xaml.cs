/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.Localization
{
    public partial class TranslatableTextPropertyTemplate : UserControl
    {
        public TranslatableTextPropertyTemplate()
        {
            InitializeComponent();
        }
    }
}
