/*
 * Wizard with a single page for choosing attributes of one domain class. The constructor builds
 * the page and shows it, passing itself so a double-click can advance; ExecuteAction then reads
 * the page's selection into Result.
 */
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Wizard;

namespace solroFen.Studio.Core.DomainExplorer.AddAttribute
{
    public class AddAttributeWizardViewModel : WizardViewModel
    {
        /// <summary>
        /// Stays null until ExecuteAction runs with the expected page and view model in place.
        /// </summary>
        public AddAttributeResult Result { get; private set; }

        private readonly DomainClassViewModel _domainClass;

        public AddAttributeWizardViewModel(DomainClassViewModel domainClassViewModel)
        {
            _domainClass = domainClassViewModel;

            ActionButtonText = Properties.Translations.ChooseAccessText;

            AddAttributePage page = new (new AddAttributePageViewModel(domainClassViewModel, this));
            GoToPage(page);
        }

        public override void ExecuteAction()
        {
            // Either guard returning leaves Result unchanged, so callers must be ready for it to
            // still be null.
            if (CurrentPage is not AddAttributePage page)
            {
                return;
            }

            if (page.DataContext is not AddAttributePageViewModel viewModel)
            {
                return;
            }

            // Where and Select are deferred, so ChosenAttributes reflects IsSelected at the time
            // it is enumerated, not at this call.
            Result = new AddAttributeResult(viewModel.AllItems.Where(i => i.IsSelected).Select(avm => avm.ExternalAttribute), _domainClass);
        }
    }
}
