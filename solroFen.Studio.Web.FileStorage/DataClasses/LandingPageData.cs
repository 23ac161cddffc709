/*
 * Stored landing page: a name and an HTML file, both empty by default.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class LandingPageData
{
    public string Name { get; set; } = string.Empty;
    
    public string HtmlFile { get; set; } = string.Empty;
}
