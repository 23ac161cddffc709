using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.HtmlEditor.Resources;

namespace solroFen.Studio.Web.HtmlEditor;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.TextEditor;
using System;
using System.Threading.Tasks;

/// <summary>
/// Eine Instanz von <see cref="HtmlEditorManager"/> verwaltet Editoren für HTML-Text-Dateien.
/// </summary>
/// <param name="documentCloser">Dient zum Schließen von Dokumenten.</param>
/// <param name="fileRepository">Dient zum Laden und Speichern von Dateien.</param>
internal class HtmlEditorManager(IDocumentCloser documentCloser, IFileRepository fileRepository) : IEditorManager
{
    private readonly IDocumentCloser _documentCloser = documentCloser;
    private readonly IFileRepository _repository = fileRepository;

    /// <summary>
    /// Id für den Editor für HTML-Dateien.
    /// </summary>
    public string Id => "solroFen.Studio.Web.HtmlEditor";

    /// <summary>
    /// Name des Editors.
    /// </summary>
    public string Name => Translations.HtmlEditor;

    /// <summary>
    /// Icon des Editors.
    /// </summary>
    public string Icon => "HtmlFileIcon";

    /// <summary>
    /// Typ des unterstützten Projektes.
    /// </summary>
    public Type ProjectType => typeof(WebProject);
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public DocumentCreationMenuEntry? DocumentCreationMenuEntry { get; } = new("Pit.Studio.Project.AddNewHtmlFile", Translations.CreateHtmlFileAccessText);

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    /// <param name="file">Steuerdatei.</param>
    /// <returns>Neuer Editor.</returns>
    public EditorCreationResult CreateEditor(FileAsset file)
    {
        var textEditor = new TextEditor(file);
        var view = new TextEditorView();
        var viewModel = new TextEditorViewModel(textEditor, this, _documentCloser);
        // The view gets its data only through this view model, which also holds the manager and
        // the document closer.
        view.DataContext = viewModel;

        return new EditorCreationResult(view, textEditor);
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    /// <param name="editor">Zu ladender Editor.</param>
    public async Task LoadAsync(Editor editor)
    {
        // Editors of any other type are ignored without an error.
        if (editor is not TextEditor textEditor)
        {
            return;
        }

        var text = await _repository.LoadFileAsync<string>(editor.File);
        // If nothing is loaded, the editor keeps its current text and baseline.
        if (text is null) return;

        // The loaded text becomes the baseline that later edits are compared against.
        textEditor.SetOriginalText(text);
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    /// <param name="editor">Zu speichernder Editor.</param>
    public void Save(Editor editor)
    {
        // Editors of any other type are not saved and raise no error.
        if (editor is not TextEditor textEditor)
        {
            return;
        }

        // The file is written before the baseline is reset. If SaveFile throws, the baseline stays
        // unchanged and the editor still holds unsaved edits.
        _repository.SaveFile(textEditor.Text, editor.File);
        textEditor.SetOriginalText(textEditor.Text);
    }
}
