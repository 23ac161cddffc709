/*
 * Builds the JSON editor's XAML content and binds it to the supplied view model through
 * DataContext.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Core.JsonEditor;

public partial class JsonEditorView : UserControl
{
    private readonly JsonEditorViewModel _viewModel;

    public JsonEditorView(JsonEditorViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
        _viewModel = viewModel;
    }
}
