/*
 * Turns the project's landing pages into their JSON form for the client config, one entry per page
 * in project order. Each entry's type is the page name. Where a page has an HTML file, the entry
 * also carries the path under which HtmlFileExporter copies that file.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export;

public class LandingPageExporter
{
    public Json.LandingPage[] ExportLandingPages(WebProject project)
    {
        var supportedLandingPages = new List<Json.LandingPage>();
        foreach (Entities.LandingPage landingPage in project.LandingPages)
        {
            Json.LandingPage jsonLandingPage = ExportLandingPage(landingPage, project);
            supportedLandingPages.Add(jsonLandingPage);
        }

        return supportedLandingPages.ToArray();
    }

    private Json.LandingPage ExportLandingPage(Entities.LandingPage landingPage, WebProject project)
    {
        var exportedLandingPage = new Json.LandingPage
        {
            Type = landingPage.Name
        };

        if (landingPage.HtmlFile != null)
        {
            string htmlFilePath = landingPage.HtmlFile.Id;
            if (project.TargetVersion == "Legacy")
            {
                // Legacy clients resolve paths from the app root, so the copy location is prefixed
                // here, for example "help.html" becomes "assets/config/landing_pages/help.html".
                htmlFilePath = Path.Combine("assets", "config", "landing_pages", htmlFilePath);
            }

            // Path.Combine uses the platform separator, so backslashes are turned into forward
            // slashes to keep URL-style paths in the JSON on every platform.
            htmlFilePath = htmlFilePath.Replace("\\", "/");
            exportedLandingPage.HtmlFile = htmlFilePath;
        }

        return exportedLandingPage;
    }
}
