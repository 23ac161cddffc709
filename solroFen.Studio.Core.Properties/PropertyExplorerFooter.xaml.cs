using System.Windows.Controls;

namespace solroFen.Studio.Core.Properties;

/// <summary>Stellt die Fußzeile des Eigenschaftsfensters dar.</summary>
public partial class PropertyExplorerFooter : UserControl
{
    /// <summary>Initialisiert eine neue Instanz der <see cref="PropertyExplorerFooter"/>-Klasse.</summary>
    public PropertyExplorerFooter()
    {
        // This creates AddCustomPropertyButton and DeleteButton; the named fields stay null before
        // this call.
        InitializeComponent();
    }
}
