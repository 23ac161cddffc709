using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.TextEditor.Properties;

namespace solroFen.Studio.Core.TextEditor;

/// <summary>
/// An open plain-text file: its text and the text last loaded or saved, which the modified flag
/// compares against.
/// </summary>
public class TextEditor : Editor
{
    private string _text = string.Empty;
    private string _originalText = string.Empty;

    public TextEditor(FileAsset file) : base(file)
    {
        Name = Translations.TextEditor;
    }

    public override string Icon => "FileIcon";

    public string Text
    {
        get => _text;
        set
        {
            if (SetProperty(ref _text, value))
            {
                // Editing back to the original text clears the modified flag again.
                IsModified = _originalText != Text;
            }
        }
    }

    /// <summary>
    /// Makes the text the new baseline: the editor shows it and counts as unmodified.
    /// </summary>
    public void SetOriginalText(string text)
    {
        _originalText = text;
        Text = text;
        IsModified = false;
    }
}
