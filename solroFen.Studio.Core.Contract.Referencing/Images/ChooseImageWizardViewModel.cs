/*
 * Wizard with one image-choosing page. Its action reads the first selected item and stores that
 * item's FileAsset in ChosenValue, or null for the Empty item, and ImageSelector reads ChosenValue
 * after the dialog closes.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Resources;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

internal class ChooseImageWizardViewModel : WizardViewModel
{
    public FileAsset? ChosenValue { get; private set; }

    public ChooseImageWizardViewModel(Project project, IFileSystem fileSystem, FileAsset? existingValue)
    {
        ActionButtonText = Translations.ChooseAccessText;
        var page = new ChooseImagePage(new ChooseImagePageViewModel(project, this, fileSystem, existingValue));
        GoToPage(page);
    }

    public override void ExecuteAction()
    {
        if (CurrentPage is not ChooseImagePage page) return;
        if (page.DataContext is not ChooseImagePageViewModel viewModel) return;
        var selected = viewModel.AllItems.FirstOrDefault(i => i.IsSelected);
        // With nothing selected, ChosenValue keeps whatever it held before.
        if (selected == null) return;
        if (selected is EmptyImageViewModel)
        {
            // handle "Empty" selection specially
            ChosenValue = null;
            return;
        }
        if (selected is ImageFileViewModel selectedFileAsset)
        {
            // Any other ImageViewModel subtype also leaves ChosenValue unchanged.
            ChosenValue = selectedFileAsset.ImageFile;
        }
    }
}
