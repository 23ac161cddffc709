/*
 * Exposes a JsonEditor's Text to the view and writes edits straight through to the editor. It
 * re-raises the editor's Text and IsModified change notifications as its own, so bindings refresh.
 */
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using System.ComponentModel;

namespace solroFen.Studio.Core.JsonEditor;

public class JsonEditorViewModel : EditorViewModel
{
    private readonly JsonEditor _jsonEditor;

    public string Text
    {
        get => _jsonEditor.Text;
        set => _jsonEditor.Text = value;
    }

    public JsonEditorViewModel(JsonEditor editor, IEditorManager factory, IDocumentCloser fileCloser)
        : base(editor, factory, fileCloser)
    {
        _jsonEditor = editor;
        // PropertyChangedEventManager subscribes weakly, so the editor does not keep this view
        // model alive. The empty property name listens to every property.
        PropertyChangedEventManager.AddHandler(editor, OnEditorPropertyChanged, string.Empty);
    }

    private void OnEditorPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(JsonEditor.Text):
            case nameof(JsonEditor.IsModified):
                RaisePropertyChanged(e.PropertyName);
                break;
        }
    }
}
