using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.JsonEditor.Properties;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.JsonEditor;

/// <summary>
/// Creates, loads and saves the JSON editors of ".json" files, in projects of any type.
/// </summary>
/// <param name="documentCloser">Closes the documents.</param>
/// <param name="fileRepository">Loads and saves the files.</param>
internal class JsonEditorManager(IDocumentCloser documentCloser, IFileRepository fileRepository) : IEditorManager
{
    private readonly IDocumentCloser _documentCloser = documentCloser;
    private readonly IFileRepository _repository = fileRepository;

    public string Id => "Pit.Studio.JsonEditor";

    public string Name => Resources.JsonEditor;

    public string Icon => "FileIcon";

    /// <summary>
    /// Null: JSON files are opened in every kind of project.
    /// </summary>
    public Type? ProjectType => null;

    /// <summary>
    /// JSON files are not created from the Add menu.
    /// </summary>
    public DocumentCreationMenuEntry? DocumentCreationMenuEntry => null;

    public EditorCreationResult? CreateEditor(FileAsset file)
    {
        var editor = new JsonEditor(file);
        var viewModel = new JsonEditorViewModel(editor, this, _documentCloser);
        var view = new JsonEditorView(viewModel);

        return new EditorCreationResult(view, editor);
    }

    public async Task LoadAsync(Editor editor)
    {
        // Editors of any other type are ignored.
        if (editor is not JsonEditor jsonEditor)
        {
            return;
        }

        var text = await _repository.LoadFileAsync<string>(editor.File);
        if (text is null) return;

        // The loaded text becomes the baseline that later edits are compared against.
        jsonEditor.SetOriginalText(text);
    }

    public void Save(Editor editor)
    {
        if (editor is not JsonEditor jsonEditor)
        {
            return;
        }

        // The baseline is reset only after the file was written. Setting the unchanged text does
        // not compare again, so the flag is cleared here.
        _repository.SaveFile(jsonEditor.Text, editor.File);
        jsonEditor.SetOriginalText(jsonEditor.Text);
        jsonEditor.IsModified = false;
    }
}
