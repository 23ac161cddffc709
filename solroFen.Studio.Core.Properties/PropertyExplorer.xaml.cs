using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Properties;

/// <summary>
/// Stellt die linke, untere Seite des Eigenschaftsfensters dar.
/// </summary>
public partial class PropertyExplorer : UserControl
{
    readonly PropertyExplorerViewModel _viewModel;
    
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="PropertyExplorer"/>-Klasse.
    /// </summary>
    /// <param name="viewModel">Das Viewmodel für die Steuerung.</param>
    public PropertyExplorer(PropertyExplorerViewModel viewModel)
    {
        InitializeComponent();

        _viewModel = viewModel;
        // The same view model instance backs the XAML bindings and the Delete command handlers, so
        // both see one state.
        DataContext = viewModel;
    }

    private void Delete(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.Delete();
    }

    private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
    {
        // WPF requeries this, so ApplicationCommands.Delete and anything bound to it stay disabled
        // while CanDelete returns false.
        e.CanExecute = _viewModel.CanDelete();
    }
}
