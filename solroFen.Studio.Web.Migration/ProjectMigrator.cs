/*
 * Rewrites older project files as .psproj files in the same folder and re-registers them in their
 * solution. MigrateProject acts on a project whose version is below 1.2 or whose id has a listed
 * extension. GetNewProjectExtension writes the new file and returns its path relative to the
 * solution folder, or null, in which case nothing else changes. Only after a path comes back is
 * the old project force-removed, the new one added and the solution saved, in that order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.FileStorage.DataClasses;
using IProjectCreator = solroFen.Studio.Core.Contract.Internal.Services.IProjectCreator;
using IProjectMigrator = solroFen.Studio.Web.Contract.IProjectMigrator;

namespace solroFen.Studio.Web.Migration
{
    internal class ProjectMigrator : IProjectMigrator
    {
        private readonly ISolutionItemManager _solutionItemManager;
        private readonly IProjectCreator _projectCreator;
        private readonly ISolutionRepository _solutionRepository;
        /// <summary>
        /// Extensions that trigger migration whatever the version, matched case-insensitively.
        /// </summary>
        private readonly string[] _deprecatedExtensions;

        public ProjectMigrator(ISolutionItemManager solutionItemManager, IProjectCreator projectCreator,
            ISolutionRepository solutionRepository)
        {
            _solutionItemManager = solutionItemManager;
            _projectCreator = projectCreator;
            _solutionRepository = solutionRepository;
            _deprecatedExtensions = new[]
            {
                ".wfp",
            };
        }

        public bool NeedsUpgrade(Project project)
        {
            // Version 1.1 gives true; 1.2 or 1.2.5 gives false.
            return project.Version < new Version(1, 2);
        }

        public void MigrateProject(FaultyProject project)
        {
            // A project at 1.2 or later still migrates when its id ends in ".wfp" or ".WFP".
            if (project.Version < new Version(1, 2)
                || _deprecatedExtensions.Contains(Path.GetExtension(project.Id), StringComparer.OrdinalIgnoreCase))
                UpgradeProjectExtension(project);
        }

        private void UpgradeProjectExtension(FaultyProject project)
        {
            var solution = project.Solution;
            var newProjectPath = GetNewProjectExtension(project);
            if (newProjectPath == null) return;
            // The solution is captured before removal, so the new project is added and saved to
            // the same solution object.
            _solutionItemManager.ForceRemoveProject(project);
            _projectCreator.AddExistingProject(newProjectPath, solution);
            _solutionRepository.SaveSolution(solution);
        }


        private string GetNewProjectExtension(Project project)
        {
            var solutionPath = Path.GetDirectoryName(project.Solution.Id);
            if (solutionPath == null) return null;
            // Project ids are paths relative to the solution's folder; with solution folder S and
            // id "sub/p.wfp", the new file is S/sub/{Name}.psproj and "sub/{Name}.psproj" is
            // returned.
            var projectPath = Path.Combine(solutionPath, project.Id);
            if (!File.Exists(projectPath)) return null;
            var relativeProjectPath = Path.GetDirectoryName(projectPath);
            if (relativeProjectPath == null) return null;
            var newProjectExtension = Path.Combine(relativeProjectPath, project.Name + ".psproj");
            var returnPath = Path.GetRelativePath(solutionPath, newProjectExtension);
            try
            {
                var projectString = File.ReadAllText(projectPath);
                var deserializedProject = JsonConvert.DeserializeObject<ProjectData>(projectString);
                if (deserializedProject == null) return null;
                // The JSON is stamped with the entry assembly's version, or null when no version
                // can be read.
                deserializedProject.Version = Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
                projectString = JsonConvert.SerializeObject(deserializedProject);
                File.WriteAllText(newProjectExtension, projectString, Encoding.UTF8);
                // If the project is already named {Name}.psproj, source and target are the same
                // file, so deleting it would erase what was just written.
                if (newProjectExtension != projectPath) File.Delete(projectPath);
            }
            catch (Exception)
            {
                // Any failure in reading, parsing or writing falls back to renaming the file with
                // its content unchanged, and the new path is still returned.
                File.Move(projectPath, newProjectExtension);
            }

            return returnPath;
        }
    }
}
