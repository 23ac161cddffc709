using System.ComponentModel;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.CockpitEditor;

/// <summary>
/// An editor whose document is one entity named after its file: when the file is renamed, the
/// entity takes the new name through <see cref="RenameEntity"/>.
/// </summary>
public abstract class EntityEditorViewModel : EditorViewModel
{
    protected EntityEditorViewModel(Editor editor, IEditorManager manager, IDocumentCloser documentCloser)
        : base(editor, manager, documentCloser)
    {
        PropertyChangedEventManager.AddHandler(editor.File, File_PropertyChanged, nameof(FileAsset.Name));
    }

    /// <summary>
    /// Gives the entity the file's new name, without the extension.
    /// </summary>
    protected abstract void RenameEntity(string newName);

    private void File_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        RenameEntity(Editor.File.NameWithoutExtension);
    }
}
