/*
 * Holds a JSON file's editable text and sets IsModified whenever that text differs from a baseline
 * set through SetOriginalText.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.JsonEditor.Properties;

namespace solroFen.Studio.Core.JsonEditor;

public class JsonEditor : Editor
{
    private string _text = string.Empty;
    private string _originalText = string.Empty;

    public JsonEditor(FileAsset file) : base(file)
    {
        Name = Resources.JsonEditor;
    }

    public override string Icon => "FileIcon";

    public string Text
    {
        get => _text;
        set
        {
            if (SetProperty(ref _text, value))
            {
                IsModified = _originalText != Text;
            }
        }
    }

    public void SetOriginalText(string text)
    {
        // The baseline is stored first so that the Text assignment below compares against it,
        // leaving IsModified false.
        _originalText = text;
        Text = text;
    }
}
