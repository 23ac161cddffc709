using solroFen.Studio.Core.Contract.Internal.Components;

namespace solroFen.Studio.Core.Components;

/// <summary>
/// Lists the extensions the discovery strategies offer and installs each through the strategy that
/// found it. An installed extension is a folder named after it in the extensions folder, from which
/// the bootstrapper loads its components.
/// </summary>
public class ExtensionManager : IExtensionManager
{
    public static readonly string ExtensionsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio", "Extensions");

    private readonly IEnumerable<IExtensionDiscoveryStrategy> _strategies;
    private readonly Dictionary<Extension, IExtensionDiscoveryStrategy> _origins = new();

    public ExtensionManager(IEnumerable<IExtensionDiscoveryStrategy> strategies)
    {
        _strategies = strategies;
    }

    public async Task<IEnumerable<Extension>> GetAllAvailableExtensionsAsync()
    {
        foreach (var strategy in _strategies)
        {
            foreach (var extension in await strategy.DiscoverExtensionsAsync())
            {
                _origins[extension] = strategy;
            }
        }

        return [.. _origins.Keys];
    }

    public bool IsExtensionInstalled(Extension extension) => Directory.Exists(GetFolder(extension));

    public async Task InstallAsync(Extension extension)
    {
        var path = await _origins[extension].InstallExtensionAsync(extension);
        if (!Path.GetFullPath(path).Equals(Path.GetFullPath(GetFolder(extension))))
        {
            Directory.CreateDirectory(ExtensionsFolder);
            Directory.Move(path, GetFolder(extension));
        }
    }

    public void Uninstall(Extension extension)
    {
        if (IsExtensionInstalled(extension))
        {
            Directory.Delete(GetFolder(extension), true);
        }
    }

    private static string GetFolder(Extension extension) => Path.Combine(ExtensionsFolder, extension.Name);
}
