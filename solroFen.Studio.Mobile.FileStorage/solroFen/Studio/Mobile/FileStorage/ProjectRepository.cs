/*
 * Creates, loads and saves mobile projects as indented JSON files beside a solution file. Project
 * ids are paths relative to the solution's directory, which is derived from the solution id.
 * Loading deserializes a ProjectData record, copies its settings into a MobileProject, rebuilds
 * class and attribute extensions by resolving stored names against the solution, then assigns
 * assets. Saving walks the same structure in reverse. Endpoints go through the injected
 * EndpointParser both ways, and thumbnails through a locally created AttributeParser.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Mobile.FileStorage.Parsing;
using System.Reflection;

namespace solroFen.Studio.Mobile.FileStorage;

internal class ProjectRepository : IProjectRepository
{
    private readonly IAssetLoader _assetLoader;
    private readonly EndpointParser _endpointParser;
    /// <summary>
    /// Created here rather than injected; it converts class-extension thumbnails in both
    /// directions.
    /// </summary>
    private readonly AttributeParser _attributeParser = new();
    private readonly ILogger _logger;

    public ProjectRepository(IAssetLoader assetLoader, EndpointParser endpointParser, ILogger logger)
    {
        _assetLoader = assetLoader;
        _endpointParser = endpointParser;
        _logger = logger;
    }

    /// <summary>
    /// Lays the project out as &lt;solution dir&gt;/&lt;title&gt;/&lt;title&gt;.pmproj and keeps
    /// its id relative to the solution dir. For example, a solution id of /work/app.sln and a title
    /// of Shop give the id Shop/Shop.pmproj. The new, empty project is written to disk at once, so
    /// it can be loaded straight away.
    /// </summary>
    public MobileProject CreateProject(string title, Solution solution)
    {
        var solutionPath = Path.GetDirectoryName(solution.Id);
        EnsureDirectoryExists(solutionPath);
        var projectDirectory = Path.Combine(solutionPath, title);
        EnsureDirectoryExists(projectDirectory);
        var projectPath = Path.Combine(projectDirectory, $"{title}.pmproj");
        var mobileProject = new MobileProject(Path.GetRelativePath(solutionPath, projectPath), title, solution);
        SaveProject(mobileProject);
        return mobileProject;
    }

    /// <summary>
    /// Returns null rather than throwing when the solution has no directory, the file is absent,
    /// the JSON is malformed (the message is logged), or the content deserializes to null, such as
    /// a file holding just the literal null.
    /// </summary>
    public MobileProject LoadProject(string projectId, Solution solution)
    {
        var solutionPath = Path.GetDirectoryName(solution.Id);
        if (solutionPath == null)
        {
            return null;
        }
        var projectPath = Path.Combine(solutionPath, projectId);
        if (!File.Exists(projectPath))
        {
            return null;
        }
        var projectAsString = File.ReadAllText(projectPath);
        ProjectData projectData = null;
        try
        {
            projectData = JsonConvert.DeserializeObject<ProjectData>(projectAsString);
        }
        catch (JsonException jsonException)
        {
            _logger.Log("Exception while trying to load mobile project: " + jsonException.Message);
        }

        if (projectData == null)
        {
            return null;
        }
        // The project name comes from the file name, not the stored data, so renaming the .pmproj
        // file renames the project.
        var projectName = Path.GetFileNameWithoutExtension(projectPath);
        var loadedProject = LoadProjectValues(projectId, solution, projectData, projectName);
        // Assets are assigned only after all values and extensions are loaded, on the finished
        // project's root.
        _assetLoader.AssignAssets(loadedProject.Root);

        return loadedProject;
    }

    private MobileProject LoadProjectValues(string projectId, Solution solution, ProjectData projectData, string projectName)
    {
        var loadedProject = new MobileProject(projectId, projectName, solution)
        {
            ProcessName = projectData.ProcessName,
            StartRoute = _endpointParser.LoadEndpoint(projectData.StartRoute),
            ContractVersion = projectData.ContractVersion,
            IncrementContractVersionOnExport = projectData.IncrementContractVersionOnExport,
            WorkflowVersion = projectData.WorkflowVersion,
            ResourcesVersion = projectData.ResourcesVersion,
            IncrementResourcesVersionOnExport = projectData.IncrementResourcesVersionOnExport,
            LoadProcessTimeout = projectData.LoadProcessTimeout,
            SyncDatabaseTimeout = projectData.SyncDatabaseTimeout,
            DownloadDocumentTimeout = projectData.DownloadDocumentTimeout,
            UploadDocumentTimeout = projectData.UploadDocumentTimeout,
            EnableRequestLogging = projectData.EnableRequestLogging,
            EnableAnswerLogging = projectData.EnableAnswerLogging,
            EnableTimeLogging = projectData.EnableTimeLogging
        };

        // A blank or whitespace export directory leaves the MobileProject's own value in place
        // instead of overwriting it.
        if (!string.IsNullOrWhiteSpace(projectData.ExportDirectory))
        {
            loadedProject.ExportDirectory = projectData.ExportDirectory;
        }
        // A missing or unparsable version string keeps the project's default Version. The stored
        // value is the entry assembly version written by SaveProject, that is, the version of the
        // program that last saved the file.
        if (Version.TryParse(projectData.Version, out var parsedVersion))
        {
            loadedProject.Version = parsedVersion;
        }

        foreach (var classExtensionData in projectData.ClassExtensions)
        {
            var classExtension = LoadClassExtension(classExtensionData, loadedProject);
            loadedProject.ClassExtensions.Add(classExtension);
        }

        return loadedProject;
    }

    private MobileClass LoadClassExtension(MobileClassData classExtensionData, MobileProject project)
    {
        // Stored class references are looked up by name first. If no class has that name, the same
        // string is passed to LegacyParser.GetClassById. Because SaveClassExtension writes the
        // name, such a file stores names after its next save.
        var domainClass = project.Solution.Classes.FirstOrDefault(c => c.Name == classExtensionData.DomainClass);
        if (domainClass == null)
        {
            domainClass = LegacyParser.GetClassById(project.Solution, classExtensionData.DomainClass);
        }
        var classExtension = new MobileClass(project)
        {
            Id = classExtensionData.Id,
            Name = classExtensionData.Name,
            DomainClass = domainClass,
            Title = classExtensionData.Title,
            Subtitle = classExtensionData.Subtitle,
            ExcludeFromProject = classExtensionData.ExcludeFromProject,
            Thumbnail = _attributeParser.LoadComplexAttribute(classExtensionData.Thumbnail, project.Solution)
        };
        foreach (var attributeExtensionData in classExtensionData.Attributes)
        {
            var attributeExtension = LoadAttributeExtension(attributeExtensionData, classExtension);
            classExtension.Attributes.Add(attributeExtension);
        }

        return classExtension;
    }

    private MobileAttribute LoadAttributeExtension(MobileAttributeData attributeExtensionData, MobileClass classExtension)
    {
        // If the domain class did not resolve, DomainClass is null and the null-conditional makes
        // the name lookup yield null instead of throwing. The LegacyParser lookup then runs with
        // that null class.
        var domainAttribute = classExtension.DomainClass?.Attributes.FirstOrDefault(a => a.Name == attributeExtensionData.DomainAttribute);
        if (domainAttribute == null)
        {
            domainAttribute = LegacyParser.GetAttributeById(classExtension.DomainClass, attributeExtensionData.DomainAttribute);
        }
        return new MobileAttribute(classExtension)
        {
            Id = attributeExtensionData.Id,
            Name = attributeExtensionData.Name,
            DomainAttribute = domainAttribute,
            ChangedRoute = _endpointParser.LoadEndpoint(attributeExtensionData.ChangedRoute),
            IsReadonly = attributeExtensionData.IsReadonly,
            ExcludeFromProject = attributeExtensionData.ExcludeFromProject
        };
    }

    /// <summary>
    /// Returns false without writing when either the solution directory or the project file's
    /// directory cannot be derived. Otherwise it creates both directories as needed, overwrites the
    /// project file and returns true. Exceptions from file IO are not caught here.
    /// </summary>
    public bool SaveProject(MobileProject project)
    {
        var solutionPath = Path.GetDirectoryName(project.Solution.Id);
        if (solutionPath == null)
        {
            return false;
        }
        EnsureDirectoryExists(solutionPath);
        var projectPath = Path.Combine(solutionPath, project.Id);
        var projectDirectory = Path.GetDirectoryName(projectPath);
        if (projectDirectory == null)
        {
            return false;
        }
        EnsureDirectoryExists(projectDirectory);
        // Version records the running application's entry assembly version, not the project's
        // Version property, and is null when that assembly or its version is unavailable.
        var projectData = new ProjectData
        {
            ExportDirectory = project.ExportDirectory,
            StartRoute = _endpointParser.SaveEndpoint(project.StartRoute),
            Version = Assembly.GetEntryAssembly()?.GetName().Version?.ToString(),
            ProcessName = project.ProcessName,
            ContractVersion = project.ContractVersion,
            IncrementContractVersionOnExport = project.IncrementContractVersionOnExport,
            WorkflowVersion = project.WorkflowVersion,
            ResourcesVersion = project.ResourcesVersion,
            IncrementResourcesVersionOnExport = project.IncrementResourcesVersionOnExport,
            LoadProcessTimeout = project.LoadProcessTimeout,
            SyncDatabaseTimeout = project.SyncDatabaseTimeout,
            DownloadDocumentTimeout = project.DownloadDocumentTimeout,
            UploadDocumentTimeout = project.UploadDocumentTimeout,
            EnableRequestLogging = project.EnableRequestLogging,
            EnableAnswerLogging = project.EnableAnswerLogging,
            EnableTimeLogging = project.EnableTimeLogging
        };
        // Each class extension, with its attribute extensions, is flattened into data. Domain
        // classes and attributes are stored by name only, or as null when unresolved.
        foreach (var classExtension in project.ClassExtensions)
        {
            var classData = SaveClassExtension(classExtension);
            projectData.ClassExtensions.Add(classData);
        }
        // UTF-8 via Encoding.UTF8 writes a byte order mark, which File.ReadAllText in LoadProject
        // detects when reading the file back.
        var projectAsString = JsonConvert.SerializeObject(projectData, Formatting.Indented);
        File.WriteAllText(projectPath, projectAsString, System.Text.Encoding.UTF8);

        return true;
    }

    private MobileClassData SaveClassExtension(MobileClass classExtension)
    {
        var classData = new MobileClassData
        {
            Id = classExtension.Id,
            Name = classExtension.Name,
            DomainClass = classExtension.DomainClass?.Name,
            Title = classExtension.Title,
            Subtitle = classExtension.Subtitle,
            ExcludeFromProject = classExtension.ExcludeFromProject,
            Thumbnail = _attributeParser.SaveComplexAttribute(classExtension.Thumbnail)
        };
        foreach (var attributeExtension in classExtension.Attributes)
        {
            var attributeData = SaveAttributeExtension(attributeExtension);
            classData.Attributes.Add(attributeData);
        }

        return classData;
    }

    private MobileAttributeData SaveAttributeExtension(MobileAttribute attributeExtension)
    {
        return new MobileAttributeData
        {
            Id = attributeExtension.Id,
            Name = attributeExtension.Name,
            DomainAttribute = attributeExtension.DomainAttribute?.Name,
            ChangedRoute = _endpointParser.SaveEndpoint(attributeExtension.ChangedRoute),
            IsReadonly = attributeExtension.IsReadonly,
            ExcludeFromProject = attributeExtension.ExcludeFromProject
        };
    }

    /// <summary>
    /// Directory.CreateDirectory also creates any missing parent folders, so a nested project path
    /// is created in one call.
    /// </summary>
    private void EnsureDirectoryExists(string directory)
    {
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
    }
}
