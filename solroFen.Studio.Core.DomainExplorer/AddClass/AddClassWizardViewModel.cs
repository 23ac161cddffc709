/*
 * Wizard with one page for choosing external classes. The constructor builds and shows the page,
 * passing the multi-select flag through; ExecuteAction turns the page's selected items into
 * Result.
 */
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    public class AddClassWizardViewModel : WizardViewModel
    {
        public AddClassResult Result { get; private set; }

        /// <summary>
        /// allowMultiSelect defaults to true and is passed on to the page view model, which sets
        /// selection mode and subtitle from it.
        /// </summary>
        public AddClassWizardViewModel(IExternalClassManager externalClassManager, Workspace workspace, bool allowMultiSelect = true)
        {
            ActionButtonText = Properties.Translations.ChooseAccessText;

            AddClassPage page = new (new AddClassPageViewModel(externalClassManager, workspace, this, allowMultiSelect));
            GoToPage(page);
        }

        public override void ExecuteAction()
        {
            // A return here leaves Result unset, so callers must handle a null Result.
            if (CurrentPage is not AddClassPage page)
            {
                return;
            }

            if (page.DataContext is not AddClassPageViewModel viewModel)
            {
                return;
            }

            // The query is deferred; ChosenClasses shows the IsSelected flags present when it is
            // enumerated.
            Result = new AddClassResult(viewModel.AllItems.Where(i => i.IsSelected).Select(cvm => cvm.ExternalClass));
        }
    }
}
