/*
 * Plugs the file-storage services and one analyzer into the host. RegisterServices maps contract
 * interfaces to their implementations in this assembly. Initialize creates the export-directory
 * analyzer, which RegisterAnalyzers and UnregisterAnalyzers pass to an analyzer registry. The
 * analyzer list is filled only in Initialize, so registering analyzers before it runs registers
 * none.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.FileStorage.Observer;

namespace solroFen.Studio.Core.FileStorage;

public class FileStorageComponent : IComponent, IServiceContributor, IAnalyzerContributor
{
    /// <summary>
    /// Evaluates to "solroFen.Studio.Core.FileStorage"; the empty fallback applies only to a type
    /// without a namespace.
    /// </summary>
    public string Name => typeof(FileStorageComponent).Namespace ?? string.Empty;

    private readonly List<IAnalyzer> _analyzers = [];

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IFileRepository,          FileRepository>();
        registry.RegisterService<IFolderRepository,        FolderRepository>();
        registry.RegisterService<IProjectRepository,       ProjectRepository>();
        registry.RegisterService<ISolutionRepository,      SolutionRepository>();
        registry.RegisterService<IUserOptionsRepository,   UserOptionsRepository>();
        registry.RegisterService<IFileSystem,              FileSystem>();
        registry.RegisterService<IFileSystemValidator,     FileSystemValidator>();
        registry.RegisterService<IAssetMover,              AssetMover>();
        registry.RegisterService<IAssetCopier,             AssetCopier>();
        registry.RegisterService<IAssetLoader,             AssetLoader>();
        registry.RegisterService<IExportFileWriter,        ExportFileWriter>();
        registry.RegisterService<IJsonFilesValidator,      JsonFilesValidator>();
        registry.RegisterService<AssetManager>();
        // FileLogger is registered as itself and under both logger interfaces, so each of the
        // three can be resolved.
        registry.RegisterService<FileLogger>();
        registry.RegisterService<ILogger,                  FileLogger>();
        registry.RegisterService<IFileLogger,              FileLogger>();

        registry.RegisterService<SolutionObserver>();
    }

    public void Initialize(SolutionObserver _)
    {
        // Each call adds another instance, and all of them carry the same Id.
        _analyzers.Add(new ExportDirectoryMustNotContainSpecialCharactersAnalyzer());
    }

    public void RegisterAnalyzers(IAnalyzerRegistry registry)
    {
        foreach (var item in _analyzers)
            registry.RegisterAnalyzer(item);
    }

    public void UnregisterAnalyzers(IAnalyzerRegistry registry)
    {
        // Removal goes by Id, so every analyzer registered as "STD0004" is targeted.
        foreach (var item in _analyzers)
            registry.UnregisterAnalyzer(item.Id);
    }
}
