/*
 * Writes file-map.json into the config folder, telling the web client where to find each exported
 * file. The entry set depends on the project's target version. For "Legacy", every path is
 * prefixed with "assets/config/" and release notes are listed. For any other target, plain paths
 * relative to the config folder are used and landing pages are listed.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export;

internal class FileMapExporter
{
    private readonly IExportFileWriter _fileWriter;

    public FileMapExporter(IExportFileWriter fileWriter)
    {
        _fileWriter = fileWriter;
    }

    public void ExportFileMap(WebProject project, string rootFolder)
    {
        // This is exact, case-sensitive string equality, so only the value "Legacy" selects the
        // prefixed layout.
        if (project.TargetVersion == "Legacy")
        {
            var fileMap = new FileMap
            {
                Config = "assets/config/config.json",
                Settings = "assets/config/settings.json",
                Languages = "assets/config/languages.json",
                I18nFolder = "assets/config/i18n",
                ImageFolder = "assets/config/images",
                ReleaseNotes = "assets/config/release_notes.json",
                SupportedFiles = "assets/config/supported_files.json"
            };

            _fileWriter.WriteJson(rootFolder, "file-map.json", fileMap);
            return;
        }
        else
        {
            // Unlike the legacy map, this one has a LandingPages entry, matching the
            // "landing_pages" folder that HtmlFileExporter fills, and it has no ReleaseNotes
            // entry.
            var fileMap = new FileMap
            {
                Config = "config.json",
                Settings = "settings.json",
                Languages = "languages.json",
                I18nFolder = "i18n",
                ImageFolder = "images",
                LandingPages = "landing_pages",
                SupportedFiles = "supported_files.json"
            };
            _fileWriter.WriteJson(rootFolder, "file-map.json", fileMap);
        }
    }
}
