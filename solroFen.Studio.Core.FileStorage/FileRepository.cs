/*
 * Creates, reads, writes, renames and deletes the files behind FileAsset entries, turning each
 * asset into an absolute path through IFileSystem. Content is raw text when T is string; otherwise
 * it is JSON via Newtonsoft. A new file gets a name made unique among its siblings with the same
 * extension, and is added to its parent folder asset. Load and save do nothing for absent files,
 * and rename reports failure by returning false rather than throwing for the cases it checks.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using Newtonsoft.Json;

namespace solroFen.Studio.Core.FileStorage;

public class FileRepository : IFileRepository
{
   private readonly JsonSerializerSettings _serializerSettings;
   private IFileSystem _fileSystem;
   private INameGenerator _nameGenerator;

   public FileRepository(
      IFileSystem fileSystem,
      INameGenerator nameGenerator)
   {
      _fileSystem = fileSystem;
      _nameGenerator = nameGenerator;
      // DefaultValueHandling.Ignore omits properties equal to their default (0, false, null),
      // which read back as defaults on load. TypeNameHandling.Auto writes "$type" where the
      // runtime type differs from the declared one, so polymorphic members round-trip.
      _serializerSettings = new JsonSerializerSettings()
      {
         Formatting = Formatting.Indented,
         NullValueHandling = NullValueHandling.Ignore,
         MissingMemberHandling = MissingMemberHandling.Ignore,
         DefaultValueHandling = DefaultValueHandling.Ignore,
         TypeNameHandling = TypeNameHandling.Auto
      };
   }

   public FileAsset CreateFile(FolderAsset parent, string desiredName, string extension)
   {
      string parentId = _fileSystem.GetAbsolutePath(parent);
      string fileName = EnsureFileNameIsUnique(parentId, desiredName, extension);
      string id = Path.Combine(parentId, fileName);

      // File.Create leaves an empty file. The using disposes the stream, so the handle is closed
      // before the asset is returned.
      using (File.Create(id))
      {
         // The asset's Id is stored relative to the project directory. Its name is the final file
         // name, including the extension.
         FileAsset newFile = new(
            _fileSystem.GetPathRelativeToProject(id, parent.Project),
            Path.GetFileName(id),
            parent.Project);

         parent.Add(newFile);
         return newFile;
      }
   }

   private string EnsureFileNameIsUnique(string parentId, string desiredName, string extension)
   {
      var directory = new DirectoryInfo(parentId);
      // FileInfo.Extension includes the leading dot, so the extension argument must too (".json",
      // not "json"). This match is case-sensitive, while the name comparison below ignores case.
      var siblingFiles = directory.GetFiles()
         .Where(f => f.Extension == extension)
         .Select(f => Path.GetFileNameWithoutExtension(f.FullName));

      string newFileName = _nameGenerator.GenerateUniqueName(
         desiredName,
         siblingFiles,
         StringComparer.OrdinalIgnoreCase,
         "{0}{1}");

      return newFileName + extension;
   }

   public string GetFileExtension(FileAsset file)
   {
      return Path.GetExtension(file.Id);
   }

   public T? LoadFile<T>(FileAsset file)
   {
      string id = _fileSystem.GetAbsolutePath(file);

      if (!File.Exists(id))
      {
         return default;
      }

      string contents = File.ReadAllText(id);

      // For T = string the raw text is returned unchanged. Any other T is parsed as JSON.
      if (typeof(T).IsAssignableTo(typeof(string)))
      {
         return (T)Convert.ChangeType(contents, typeof(T));
      }

      // A missing file yields default(T), which is null for reference types.
      return JsonConvert.DeserializeObject<T>(contents, _serializerSettings);
   }

   public async Task<T?> LoadFileAsync<T>(FileAsset file)
   {
      string id = _fileSystem.GetAbsolutePath(file);

      if (!File.Exists(id))
      {
         return default;
      }

      string contents = await File.ReadAllTextAsync(id);

      if (typeof(T).IsAssignableTo(typeof(string)))
      {
         return (T)Convert.ChangeType(contents, typeof(T));
      }

      return JsonConvert.DeserializeObject<T>(contents, _serializerSettings);
   }

   public bool RenameFile(FileAsset file, string newName)
   {
      // newName is a bare file name; the file stays in its current folder.
      string oldPath = _fileSystem.GetAbsolutePath(file);

      string? folder = Path.GetDirectoryName(oldPath);

      if (folder == null)
      {
         return false;
      }

      string destination = Path.Combine(folder, newName);

      // An existing file at the destination is never overwritten.
      if (File.Exists(destination))
      {
         return false;
      }

      try
      {
         // Only IOException is turned into false; other exceptions, such as
         // UnauthorizedAccessException, propagate.
         File.Move(oldPath, destination);
      }
      catch (IOException)
      {
         return false;
      }

      // The entity is updated only after the move succeeds, so on failure it keeps pointing at the
      // old file.
      file.Id = _fileSystem.GetPathRelativeToProject(destination, file.Project);
      file.Name = newName;

      return true;
   }

   public void SaveFile<T>(T value, FileAsset file)
   {
      string id = _fileSystem.GetAbsolutePath(file);

      // SaveFile never creates files; CreateFile has to run first.
      if (!File.Exists(id))
      {
         return;
      }

      // Strings are written verbatim; any other value is serialized with the shared settings.
      string contents = value as string ?? JsonConvert.SerializeObject(value, _serializerSettings);
      File.WriteAllText(id, contents);
   }

   public void DeleteFile(FileAsset file)
   {
      string id = _fileSystem.GetAbsolutePath(file);
      if (!File.Exists(id))
      {
         return;
      }

      File.Delete(id);
   }
}
