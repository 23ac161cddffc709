/*
 * Copies the HTML file of each landing page into "landing_pages" under the config folder, naming
 * each copy by the file's Id. Folders are created as needed. Failures of type IOException are
 * logged, so one failed copy does not stop the others.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Export;

public class HtmlFileExporter
{
    private IFileSystem _fileSystem;
    private ILogger _logger;

    public HtmlFileExporter(IFileSystem fileSystem, ILogger logger)
    {
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public void ExportHtmlFiles(WebProject project, string rootFolder)
    {
        ExportHtmlFilesOfLandingPages(project, rootFolder);
    }

    private void ExportHtmlFilesOfLandingPages(WebProject project, string rootFolder)
    {
        // Creates the config folder before the loop; if that fails, the failure is only logged and
        // the loop still runs.
        EnsureDirectoryExists(rootFolder);
        foreach (LandingPage landingPage in project.LandingPages)
        {
            // A landing page without an HTML file gets no copy; LandingPageExporter still lists
            // it, with only its type.
            if (landingPage.HtmlFile != null)
            {
                string sourceFilePath = _fileSystem.GetAbsolutePath(landingPage.HtmlFile);
                string landingPageId = landingPage.HtmlFile.Id;
                // The Id can contain subfolders, as in "help/start.html", which gives
                // "<root>/landing_pages/help/start.html".
                string destinationFilePath = Path.Combine(rootFolder, "landing_pages", landingPageId);
                // Computing the parent of the full destination path lets nested Ids get their own
                // subfolder created, such as "<root>/landing_pages/help".
                string destinationFolder = Path.GetDirectoryName(destinationFilePath)!;
                CopyHtmlFile(sourceFilePath, destinationFilePath, destinationFolder);
            }
        }
    }

    private void CopyHtmlFile(string sourceFilePath, string destinationFilePath, string destinationDirectory)
    {
        try
        {
            if (destinationDirectory != null && !Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            // With the overwrite flag set, a re-export replaces copies left by an earlier export.
            File.Copy(sourceFilePath, destinationFilePath, true);
        }
        catch (IOException e)
        {
            _logger.LogException(e, $"Could not copy file '{sourceFilePath}' to '{destinationDirectory}' because of an {e.GetType().Name}.");
        }
    }

    private void EnsureDirectoryExists(string directory)
    {
        try
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
        catch (IOException e)
        {
            _logger.LogException(e, $"Could not create directory '{directory}' because of an {e.GetType().Name}.");
        }
    }
}
