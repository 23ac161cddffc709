/*
 * Turns JSON landing page definitions into LandingPage entities on a WebProject, gives each one a
 * unique name and links its HTML file to a FileAsset already in the project. ImportLandingPages
 * adds each page before it names the next one, so later pages see the names of earlier ones. It
 * saves the project once, after the loop.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import
{
    internal class LandingPageImporter
    {
        private IEnumerable<Json.LandingPage> landingPagesToImport;
        private INameGenerator nameGenerator;
        private IProjectRepository projectRepo;

        public LandingPageImporter(IEnumerable<Json.LandingPage> landingPages, INameGenerator nameGenerator,
            IProjectRepository projectRepository)
        {
            landingPagesToImport = landingPages;
            this.nameGenerator = nameGenerator;
            projectRepo = projectRepository;
        }

        public void ImportLandingPages(WebProject project)
        {
            foreach (var jsonLandingPage in landingPagesToImport)
            {
                string uniqueName = EnsureLandingPageNameIsUnique(jsonLandingPage, project.LandingPages);
                project.LandingPages.Add(ImportLandingPage(jsonLandingPage, uniqueName, project));
            }

            projectRepo.SaveProject(project);
        }

        private string EnsureLandingPageNameIsUnique(Json.LandingPage landingPage, IEnumerable<LandingPage> alreadyAddedLandingPages)
        {
            const string defaultName = "LandingPage";
            // A null or whitespace Type falls back to "LandingPage".
            string baseName = landingPage.Type ?? defaultName;
            if (String.IsNullOrWhiteSpace(landingPage.Type))
            {
                baseName = defaultName;
            }

            // Names to avoid are the other pending pages' raw Type values plus every name already
            // on the project, including pages added earlier in this loop.
            IEnumerable<string> existingNames =
                landingPagesToImport
                    .Where(l => l != landingPage)
                    .Select(l => l.Type!)
                    .Union(alreadyAddedLandingPages.Select(l => l.Name));

            return nameGenerator.GenerateUniqueName(baseName, existingNames);
        }

        private LandingPage ImportLandingPage(Json.LandingPage jsonLandingPage, string uniqueName, Project project)
        {
            LandingPage importedLandingPage = new LandingPage();
            importedLandingPage.Name = uniqueName;
            importedLandingPage.HtmlFile = ImportHtmlFile(jsonLandingPage.HtmlFile, project);
            return importedLandingPage;
        }

        private FileAsset? ImportHtmlFile(string? htmlFile, Project project)
        {
            if (htmlFile == null)
            {
                return null;
            }

            // Asset ids are compared after backslashes are turned into forward slashes, so an id
            // pages\home.html matches "pages/home.html"; with no match the page gets no HTML file.
            return project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id.Replace("\\", "/") == htmlFile);
        }
    }
}
