using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using System.ComponentModel;

namespace solroFen.Studio.Core.TextEditor;

/// <summary>
/// The document view model of a <see cref="TextEditor"/>: its text for the view.
/// </summary>
public class TextEditorViewModel : EditorViewModel
{
    private readonly TextEditor _textEditor;

    public TextEditorViewModel(TextEditor editor, IEditorManager manager, IDocumentCloser documentCloser)
        : base(editor, manager, documentCloser)
    {
        _textEditor = editor;
        // Weak subscription, so the editor can be collected without unsubscribing.
        PropertyChangedEventManager.AddHandler(editor, Editor_PropertyChanged, nameof(TextEditor.Text));
    }

    public string Text
    {
        get => _textEditor.Text;
        set => _textEditor.Text = value;
    }

    private void Editor_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(Text));
    }
}
