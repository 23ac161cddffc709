/*
 * Writes settings.ini into the export root. It fills one IniData with the Process, Globals,
 * Timeouts, Debug and Studio sections, then writes the file once at the end. Each helper only sets
 * keys on the shared IniData, and none of them writes to disk itself.
 */
using System;
using System.IO;
using System.Reflection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.IniFileHandling;
using solroFen.Studio.Core.IniFileHandling.Model;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export;

internal class SettingsExporter
{
    private readonly ILogger _logger;

    public SettingsExporter(ILogger logger)
    {
        _logger = logger;
    }

    public void Export(string rootFolder, MobileProject project)
    {
        var iniParser = new IniFileParser(_logger);
        var data = new IniData();
        ExportProjectName(data, project);
        ExportModelService(data, project.Solution);
        ExportTimeouts(data, project);
        ExportLoggingSettings(data, project);
        ExportStudioVersion(data);
        var filePath = Path.Combine(rootFolder, "settings.ini");
        iniParser.WriteFile(filePath, data);
    }

    private void ExportProjectName(IniData data, MobileProject project)
    {
        // A null, empty or whitespace ProcessName falls back to the project name.
        var processName = String.IsNullOrWhiteSpace(project.ProcessName)
            ? project.Name
            : project.ProcessName;
        data["Process"]["Name"] = processName;
    }

    private void ExportModelService(IniData data, Solution solution)
    {
        var serviceUrl = solution.Settings.WebServiceUrl;

        serviceUrl = EnsureServiceUrlEndsWithWsdlSuffix(serviceUrl);

        data["Globals"]["modelService"] = serviceUrl;
    }

    /// <summary>
    /// Example: "Service.svc" becomes "Service.svc?wsdl". A value that already ends in "?wsdl" or
    /// "?singleWsdl", in any letter case, is returned unchanged.
    /// </summary>
    private string EnsureServiceUrlEndsWithWsdlSuffix(string serviceUrl)
    {
        if (serviceUrl.EndsWith("?wsdl", StringComparison.OrdinalIgnoreCase))
        {
            return serviceUrl;
        }

        if (serviceUrl.EndsWith("?singleWsdl", StringComparison.OrdinalIgnoreCase))
        {
            return serviceUrl;
        }

        return serviceUrl + "?wsdl";
    }

    private void ExportTimeouts(IniData data, MobileProject project)
    {
        // Each timeout is written as its value's own ToString text, with no unit added.
        data["Timeouts"]["loadProcess"] = project.LoadProcessTimeout.ToString();
        data["Timeouts"]["syncDatabase"] = project.SyncDatabaseTimeout.ToString();
        data["Timeouts"]["downloadDocument"] = project.DownloadDocumentTimeout.ToString();
        data["Timeouts"]["uploadDocument"] = project.UploadDocumentTimeout.ToString();
    }

    private void ExportLoggingSettings(IniData data, MobileProject project)
    {
        // Flags are written only when enabled. A disabled flag leaves its key absent rather than
        // writing false.
        if (project.EnableRequestLogging)
        {
            data["Debug"]["requestLog"] = "true";
        }

        if (project.EnableAnswerLogging)
        {
            data["Debug"]["answerLog"] = "true";
        }

        if (project.EnableTimeLogging)
        {
            data["Debug"]["timeLog"] = "true";
        }
    }

    private void ExportStudioVersion(IniData data)
    {
        var version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version();
        var formattedVersion = $"{version.Major}.{version.Minor}.{version.Build}";
        data["Studio"]["version"] = formattedVersion;
    }
}
