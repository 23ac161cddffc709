namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The .pmproj file: the settings of a mobile project and its class extensions. The timeouts start
/// at the values of a new project, so a file without them loads those.
/// </summary>
public class ProjectData : Core.FileStorage.DataClasses.ProjectData
{
    public string? ProcessName { get; set; }
    public EndpointData? StartRoute { get; set; }
    public int ContractVersion { get; set; }
    public bool IncrementContractVersionOnExport { get; set; }
    public int WorkflowVersion { get; set; }
    public int ResourcesVersion { get; set; }
    public bool IncrementResourcesVersionOnExport { get; set; }
    public int LoadProcessTimeout { get; set; } = 7;
    public int SyncDatabaseTimeout { get; set; } = 120;
    public int DownloadDocumentTimeout { get; set; } = 120;
    public int UploadDocumentTimeout { get; set; } = 120;
    public bool EnableRequestLogging { get; set; }
    public bool EnableAnswerLogging { get; set; }
    public bool EnableTimeLogging { get; set; }
    public List<MobileClassData> ClassExtensions { get; set; } = new();
}
