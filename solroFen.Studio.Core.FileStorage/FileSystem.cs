/*
 * Resolves solution items to absolute and relative paths, and wraps Explorer and System.IO
 * operations. An asset's path is the solution file's directory, plus the project Id's directory,
 * plus the asset Id. A project's path is the solution directory plus its Id. A solution's Id is
 * already absolute. Built on this are opening items in Explorer, a parent/child path test,
 * recursive directory copying and export-directory resolution.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;

namespace solroFen.Studio.Core.FileStorage;

public class FileSystem : IFileSystem
{
    public bool DirectoryExists(string path)
        => path is not null && Directory.Exists(path);

    public string GetAbsolutePath(SolutionItem item)
    {
        if (item is Asset asset)
        {
            // Example: solution "C:\Work\Sol\app.sln", project "Game\game.proj" and asset
            // "Maps\a.json" give "C:\Work\Sol\Game\Maps\a.json". A rooted asset Id would make
            // Path.Combine discard the earlier parts.
            string solutionDir = Path.GetDirectoryName(asset.Solution.Id)!;
            string projectDir = Path.GetDirectoryName(asset.Project.Id)!;
            return Path.Combine(solutionDir, projectDir, asset.Id);
        }

        if (item is Project project)
        {
            string solutionDir = Path.GetDirectoryName(project.Solution.Id)!;
            return Path.Combine(solutionDir, project.Id);
        }

        return item.Id;
    }

    public string GetAbsoluteProjectDirectoryPath(Project project)
        => Path.GetDirectoryName(this.GetAbsolutePath(project))!;

    /// <summary>
    /// For items other than assets and projects, solutionFolder stays empty. GetRelativePath then
    /// throws ArgumentException, and the result is an empty string.
    /// </summary>
    public string GetPathRelativeToSolution(SolutionItem item)
    {
        string absolutePath = GetAbsolutePath(item);
        string solutionFolder = string.Empty;

        if (item is Asset asset)
        {
            solutionFolder = Path.GetDirectoryName(asset.Solution.Id)!;
        }
        else if (item is Project project)
        {
            solutionFolder = Path.GetDirectoryName(project.Solution.Id)!;
        }

        try
        {
            return Path.GetRelativePath(solutionFolder, absolutePath);
        }
        catch (ArgumentException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Inverse of GetAbsolutePath for assets. "C:\Work\Sol\Game\Maps\a.json" with project directory
    /// "C:\Work\Sol\Game" becomes "Maps\a.json". Relative input and paths outside the project come
    /// back unchanged.
    /// </summary>
    public string GetPathRelativeToProject(string absolutePath, Project project)
    {
        if (!Path.IsPathRooted(absolutePath))
        {
            return absolutePath; // Already relative path
        }

        var solutionDir = Path.GetDirectoryName(project.Solution.Id);
        if (solutionDir is null)
        {
            return absolutePath; // Eine Fallback
        }

        var projectDir = Path.GetDirectoryName(project.Id);
        if (projectDir is null)
        {
            return absolutePath; // Eine Fallback
        }

        projectDir = Path.Combine(solutionDir, projectDir);

        if (!absolutePath.StartsWith(projectDir, StringComparison.OrdinalIgnoreCase))
        {
            return absolutePath; // The path does not belong to the project folder
        }

        return Path.GetRelativePath(projectDir, absolutePath);
    }

    public void Open(IEnumerable<SolutionItem> items)
    {
        foreach (SolutionItem item in items)
        {
            // Folders are opened directly; files, projects and solutions open their containing
            // folder with the item selected.
            if (item is FolderAsset folder)
            {
                OpenFolder(GetAbsolutePath(folder));
            }
            else if (item is FileAsset file)
            {
                OpenAndSelect(GetAbsolutePath(file));
            }
            else if (item is Project project)
            {
                OpenAndSelect(GetAbsolutePath(project));
            }
            else if (item is Solution solution)
            {
                OpenAndSelect(solution.Id);
            }
        }
    }

    public bool Open(string fullPath)
    {
        if (File.Exists(fullPath))
        {
            OpenAndSelect(fullPath);
            return true;
        }

        if (Directory.Exists(fullPath))
        {
            OpenFolder(fullPath);
            return true;
        };

        return false;
    }

    public static void OpenFolder(string fullPath)
    {
        System.Diagnostics.Process.Start("explorer.exe", fullPath);
    }

    private static void OpenAndSelect(string fullPath)
    {
        // Paths that are not existing files are skipped silently, so a project whose file is
        // missing opens nothing.
        if (!File.Exists(fullPath))
        {
            return;
        }

        // The path is quoted so that spaces in it survive Explorer's argument parsing.
        string argument = "/select, \"" + fullPath + "\"";
        System.Diagnostics.Process.Start("explorer.exe", argument);
    }

    public bool IsChildOf(string path, string basePath)
    {
        // Slashes are normalized and a trailing backslash is added, so "C:/a" and "C:\a\" compare
        // equal and equal paths are not children. "C:\ab" is not a child of "C:\a", because
        // "C:\ab\" does not start with "C:\a\".
        path = WithEnding(path.Replace("/", "\\"), "\\");
        basePath = WithEnding(basePath.Replace("/", "\\"), "\\");

        return path != basePath && path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Tries appending the last 0, 1, … characters of ending and returns the first result that ends
    /// with ending, so an existing suffix is not doubled. For "\" this gives "C:\a" → "C:\a\" and
    /// leaves "C:\a\" as it is.
    /// </summary>
    private string WithEnding(string str, string ending)
    {
        if (str == null)
        {
            return ending;
        }

        string result = str;

        for (int i = 0; i <= ending.Length; i++)
        {
            string tmp = result + Right(ending, i);
            if (tmp.EndsWith(ending, StringComparison.CurrentCulture))
                return tmp;
        }

        return result;
    }

    private string Right(string value, int length)
    {
        // A length of 0 yields "", and any length at or beyond the string's length yields the
        // whole string.
        return (length >= value.Length) ? value : value[^length..];
    }

    /// <summary>
    /// A missing source is a silent no-op. Files already at the destination are overwritten unless
    /// overwriteFiles is false. With recursion, every subfolder is created, including empty ones.
    /// </summary>
    public void CopyDirectory(string source, string destination, bool recursive = true, bool overwriteFiles = true)
    {
        DirectoryInfo dir = new(source);

        if (!dir.Exists)
        {
            return;
        }

        if (!Directory.Exists(destination))
        {
            Directory.CreateDirectory(destination);
        }

        var files = dir.GetFiles();

        foreach (FileInfo file in files)
        {
            string tempPath = Path.Combine(destination, file.Name);
            file.CopyTo(tempPath, overwriteFiles);
        }

        if (!recursive)
        {
            return;
        }

        var directories = dir.GetDirectories();

        foreach (DirectoryInfo subdir in directories)
        {
            string tempPath = Path.Combine(destination, subdir.Name);
            CopyDirectory(subdir.FullName, tempPath, recursive, overwriteFiles);
        }
    }

    /// <summary>
    /// Example with project file "C:\Work\Sol\Game\game.proj": "out" resolves to
    /// "C:\Work\Sol\Game\out", blank resolves to "C:\Work\Sol\Game\export", and "D:\Builds" is
    /// returned as is.
    /// </summary>
    public string GetAbsoluteExportDirectory(Project project)
    {
        if (Path.IsPathFullyQualified(project.ExportDirectory))
        {
            return project.ExportDirectory;
        }

        var projectFileLocation = Path.GetDirectoryName(GetAbsolutePath(project))!;

        if (string.IsNullOrWhiteSpace(project.ExportDirectory))
        {
            return Path.Combine(projectFileLocation, "export");
        }

        return Path.Combine(projectFileLocation, project.ExportDirectory);
    }

    public string GetFileExtension(string path)
    {
        return Path.GetExtension(path);
    }
}
