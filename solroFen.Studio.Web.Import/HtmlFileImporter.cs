/*
 * Copies every .html file under the landing-pages folder named in the file map into the project's
 * folder, keeping the subfolder structure and overwriting existing files. The landing-pages path
 * is combined with the config location. A missing entry or a missing folder yields one warning and
 * copies nothing; otherwise no issues are returned.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import;

internal class HtmlFileImporter(IFileSystem fileSystem)
{
    public ImportIssue[] ImportHtmlFiles(string configLocation, FileMap fileMap, WebProject project)
    {
        var projectFolder = Path.GetDirectoryName(fileSystem.GetAbsolutePath(project));

        if (fileMap.LandingPages == null)
        {
            return [new ImportWarning(Translations.MissingLandingPagesFolder)];
        }

        var landingPagesFolder = Path.Combine(configLocation, fileMap.LandingPages);
        if (!Directory.Exists(landingPagesFolder))
        {
            return [new ImportWarning(string.Format(Translations.LandingPagesFolderDoesNotExist, landingPagesFolder))];
        }

        foreach (var htmlFilePath in Directory.EnumerateFiles(landingPagesFolder, "*.html", SearchOption.AllDirectories))
        {
            ImportHtmlFile(projectFolder, landingPagesFolder, htmlFilePath);
        }
        
        return [];
    }

    private void ImportHtmlFile(string? projectFolder, string sourceFolder, string htmlFilePath)
    {
        // The source tree is mirrored: a file at sub/a.html inside the landing folder is copied to
        // sub/a.html inside the project folder.
        var relativePath = Path.GetRelativePath(sourceFolder, htmlFilePath);
        var destinationPath = Path.Combine(projectFolder!, relativePath);
        var destinationFolder = Path.GetDirectoryName(destinationPath);
        // A destination with no directory part is skipped without an issue.
        if (string.IsNullOrEmpty(destinationFolder))
        {
            return;
        }
        
        if (!Directory.Exists(destinationFolder))
        {
            Directory.CreateDirectory(destinationFolder);
        }
        
        File.Copy(htmlFilePath, destinationPath, true);
    }
}
