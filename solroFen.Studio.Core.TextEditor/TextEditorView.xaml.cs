using System.Windows.Controls;

namespace solroFen.Studio.Core.TextEditor;

/// <summary>
/// Shows and edits the text of a <see cref="TextEditorViewModel"/>, its DataContext.
/// </summary>
public partial class TextEditorView : UserControl
{
    public TextEditorView()
    {
        InitializeComponent();
    }
}
