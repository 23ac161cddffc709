/*
 * Changes a project's export directory and updates the solution tree to match. ChangeExportPath
 * normalizes the old and new paths, stores the new one, removes the folder node for the new
 * directory from its parent, then hands the old directory to TryLoadOldAssets. For a relative
 * path, that method finds or recreates the old directory's folder node under its parent and asks
 * the asset loader to assign assets to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class ChangeExportPathRoutine : IExportPathChanger
{
    private readonly IProjectRepository _repository;
    private readonly IAssetLoader _assetLoader;
    private readonly ILogger _logger;

    public ChangeExportPathRoutine(IProjectRepository repository, IAssetLoader assetLoader, ILogger logger)
    {
        this._repository = repository;
        this._assetLoader = assetLoader;
        this._logger = logger;
    }

    public void ChangeExportPath(Project project, string newExportDirectory)
    {
        // An empty path is replaced by export on both sides, so going from an empty value to
        // export counts as no change and returns early.
        newExportDirectory = newExportDirectory == string.Empty ? "export" : newExportDirectory;

        string oldExportDirectory = project.ExportDirectory;
        oldExportDirectory = oldExportDirectory == string.Empty ? "export" : oldExportDirectory;

        if (oldExportDirectory == newExportDirectory)
            return;

        project.ExportDirectory = newExportDirectory;

        FolderAsset? oldExportFolder = project.AllItems.OfType<FolderAsset>().FirstOrDefault(
            f => f.Id == newExportDirectory);

        // The null-conditionals let this pass when no such folder exists or when it has no parent.
        oldExportFolder?.Parent?.Remove(oldExportFolder);

        TryLoadOldAssets(this._repository, project, oldExportDirectory);
        this._logger.Log($"Changed export path of project '{project}' to '{newExportDirectory}'.");
    }

    private void TryLoadOldAssets(IProjectRepository repository, Project project, string oldExportDirectory)
    {
        // Any exception here is caught and ignored, so the new path stays set and the log line
        // after the call still runs.
        try
        {
            // Only relative paths are handled; a fully qualified old directory gets no folder
            // node.
            if (Path.IsPathFullyQualified(oldExportDirectory) == false)
            {
                FolderAsset? oldExportFolder = project.AllItems.OfType<FolderAsset>().FirstOrDefault(
                    f => f.Id == oldExportDirectory);
                FolderAsset? parentFolder = project.AllItems.OfType<FolderAsset>().FirstOrDefault(
                    f => f.Id == Path.GetDirectoryName(oldExportDirectory));

                if (oldExportFolder == null && parentFolder != null)
                {
                    string name = oldExportDirectory;

                    // Example: for out/build with a parent folder out, the name becomes build;
                    // under a parent whose Id is empty, the whole relative path is kept as the
                    // name.
                    if (parentFolder.Id != string.Empty)
                        name = Path.GetRelativePath(parentFolder.Id, oldExportDirectory);

                    oldExportFolder = new(oldExportDirectory, name, project);
                    parentFolder.Add(oldExportFolder);
                }

                if (oldExportFolder != null)
                    this._assetLoader.AssignAssets(oldExportFolder);
            }
        }
        catch (Exception)
        {
        }
    }
}
