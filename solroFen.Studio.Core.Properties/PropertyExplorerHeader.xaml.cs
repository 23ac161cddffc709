/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.Properties;

public partial class PropertyExplorerHeader : UserControl
{
    public PropertyExplorerHeader()
    {
        InitializeComponent();
    }
}
