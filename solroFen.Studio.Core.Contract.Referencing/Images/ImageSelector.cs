/*
 * Shows the image wizard for the project as a modal dialog and wraps its ChosenValue in a one-item
 * SelectResult, or returns Canceled when the dialog does not return true.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

public class ImageSelector
{
    private readonly IFileSystem _fileSystem;
    private readonly Project _project;

    public ImageSelector(IFileSystem fileSystem, Project project)
    {
        _fileSystem = fileSystem;
        _project = project;
    }

    public SelectResult<FileAsset> SelectImage(FileAsset? existingImage)
    {
        var viewModel = new ChooseImageWizardViewModel(_project, _fileSystem, existingImage);
        var wizard = new WizardWindow { DataContext = viewModel };
        if (wizard.ShowDialog() ?? false)
        {
            // Choosing Empty gives a result holding a single null, not Canceled.
            return new SelectResult<FileAsset>([viewModel.ChosenValue]);
        }

        return SelectResult<FileAsset>.Canceled;
    }
}
