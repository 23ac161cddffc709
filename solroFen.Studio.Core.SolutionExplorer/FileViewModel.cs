using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionExplorer.Resources;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// Explorer node of a file; it shows the icon of the editor that opens the file.
    /// </summary>
    public class FileViewModel : AssetViewModel
    {
        public FileViewModel(FileAsset file, IEditorManagerRepository editorManagerRepository) : base(file)
        {
            File = file;
            // Files that no editor opens keep the plain file icon.
            Icon = editorManagerRepository.GetDefaultEditorManagerForFile(file)?.Icon ?? file.Icon;
        }

        public FileAsset File { get; }

        public override string TypeName => Translations.File;
    }
}
