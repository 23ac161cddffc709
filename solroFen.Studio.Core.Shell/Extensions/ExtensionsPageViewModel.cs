/*
 * Lists every available extension as an item that installs or uninstalls itself through the shared
 * extension manager.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Shell.Resources;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Shell.Extensions;

/// <summary>
/// Backs the page of the extensions wizard: the available extensions.
/// </summary>
public class ExtensionsPageViewModel : ObservableObject
{
    private readonly IExtensionManager _extensionManager;

    public ExtensionsPageViewModel(IExtensionManager extensionManager)
    {
        _extensionManager = extensionManager;
    }

    public string Title => Translations.ExtensionsTitle;

    public ObservableCollection<ExtensionViewModel> Extensions { get; } = [];

    /// <summary>
    /// Each call appends to Extensions without clearing it, keeping the order the manager returns.
    /// </summary>
    public async Task LoadAsync()
    {
        foreach (var extension in await _extensionManager.GetAllAvailableExtensionsAsync())
        {
            Extensions.Add(new ExtensionViewModel(extension, _extensionManager));
        }
    }
}
