/*
 * Wraps one extension for the list, with install and uninstall commands whose availability follows
 * IsInstalled. IsInstalled is read from the extension manager when the item is created and read
 * again after each operation.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Internal.Components;

namespace solroFen.Studio.Core.Shell.Extensions;

/// <summary>
/// One available extension: an installed one can be uninstalled, any other installed.
/// </summary>
public class ExtensionViewModel : ObservableObject
{
    private readonly IExtensionManager _extensionManager;
    private bool _isInstalled;

    public ExtensionViewModel(Extension extension, IExtensionManager extensionManager)
    {
        Extension = extension;
        _extensionManager = extensionManager;
        // The starting state comes from the manager, not from the Extension object.
        _isInstalled = extensionManager.IsExtensionInstalled(extension);

        // Each command is available only in one state, so install and uninstall are never both
        // offered.
        InstallCommand = new Command(Install, () => !IsInstalled);
        UninstallCommand = new Command(Uninstall, () => IsInstalled);
    }

    public Extension Extension { get; }

    public string Name => Extension.Name;

    public string Description => Extension.Description;

    public string Version => Extension.Version.ToString();

    public bool IsInstalled
    {
        get => _isInstalled;
        private set => SetProperty(ref _isInstalled, value);
    }

    public Command InstallCommand { get; }

    public Command UninstallCommand { get; }

    private async void Install()
    {
        await _extensionManager.InstallAsync(Extension);
        // The state is asked for again rather than set to true, so an install that did not take
        // effect leaves the item uninstalled.
        IsInstalled = _extensionManager.IsExtensionInstalled(Extension);
    }

    private void Uninstall()
    {
        _extensionManager.Uninstall(Extension);
        // Read back from the manager in the same way as after an install.
        IsInstalled = _extensionManager.IsExtensionInstalled(Extension);
    }
}
