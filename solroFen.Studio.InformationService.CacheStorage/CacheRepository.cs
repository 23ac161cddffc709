/*
 * Saves a set of entity descriptors as indented JSON in a hidden ".studio" folder next to the
 * solution file, and reads them back. Both directions take the folder from the directory part of
 * the solution's Id. Saving creates the folder if needed and then overwrites the cache file.
 * Loading gives an empty sequence when there is no directory, no file, or no readable content.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using VellaLio;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.CacheStorage;

internal class CacheRepository: ICacheRepository
{
    /// <summary>
    /// Used only when writing. Properties that hold their type's default value are left out, and
    /// reading uses the default options.
    /// </summary>
    private readonly JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
    };

    private const string _externalCacheFileName = "remoteCache.json";

    public async Task<IEnumerable<EntityDescriptor>> LoadCacheAsync(Solution solution)
    {
        // Id is treated as a file path. For example, "C:\work\App.sln" becomes "C:\work", so the
        // cache is read from "C:\work\.studio\remoteCache.json".
        string? solutionLocation = Path.GetDirectoryName(solution.Id);
        if (solutionLocation == null)
        {
            return Array.Empty<EntityDescriptor>();
        }

        string cachePath = Path.Combine(
            solutionLocation, 
            ".studio",
            _externalCacheFileName);
        if (!File.Exists(cachePath))
        {
            return Array.Empty<EntityDescriptor>();
        }

        using FileStream stream = File.OpenRead(cachePath);
        // Parse errors, such as malformed JSON, are caught and treated as an empty cache. Opening
        // the file comes before the try, so errors there still propagate.
        try
        {
            Cache? cachedResults = await JsonSerializer.DeserializeAsync<Cache>(stream);
            if (cachedResults == null)
            {
                return Array.Empty<EntityDescriptor>();
            }

            return cachedResults.EntityDescriptors;
        }
        catch
        {
            return Array.Empty<EntityDescriptor>();
        }
    }

    public async Task SaveCacheAsync(IEnumerable<EntityDescriptor> entityDescriptors, Solution solution)
    {
        string? solutionDirectory = Path.GetDirectoryName(solution.Id);
        if (solutionDirectory == null)
        {
            return;
        }

        string destination = Path.Combine(solutionDirectory, ".studio");
        // This must happen before writing, because File.Create does not create missing folders.
        EnsureHiddenDirectoryExists(destination);

        await SaveCacheAsync(entityDescriptors, destination);
    }

    public async Task SaveCacheAsync(IEnumerable<EntityDescriptor> entityDescriptors, string destination)
    {
        if (destination == null)
        {
            return;
        }

        // File.Create truncates any existing cache, so each save replaces the previous contents
        // completely.
        string cacheFile = Path.Combine(destination, _externalCacheFileName);

        using FileStream stream = File.Create(cacheFile);

        Cache cach = new Cache();

        foreach (EntityDescriptor descriptor in entityDescriptors)
        {
            cach.EntityDescriptors.Add(descriptor);
        }

        await JsonSerializer.SerializeAsync(stream, cach, _jsonSerializerOptions);
    }

    private void EnsureHiddenDirectoryExists(string directory)
    {
        if (!Directory.Exists(directory))
        {
            // The Hidden attribute is set only when the folder is newly created; an existing
            // folder keeps its attributes.
            Directory.CreateDirectory(directory).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
        }
    }
}
