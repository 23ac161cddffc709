using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Shell.Resources;

namespace solroFen.Studio.Core.Shell.Extensions;

/// <summary>
/// The wizard that manages the extensions: one page that lists the available extensions, each
/// installed or uninstalled at once; the wizard's button closes it.
/// </summary>
public class ExtensionsWizardViewModel : WizardViewModel
{
    public ExtensionsWizardViewModel(IExtensionManager extensionManager)
    {
        var pageViewModel = new ExtensionsPageViewModel(extensionManager);
        NextButtonText = Translations.CloseAccessText;
        GoToPage(new ExtensionsPage { DataContext = pageViewModel });

        // The list fills in once the available extensions are known.
        pageViewModel.LoadAsync().FireAndForget();
    }
}
