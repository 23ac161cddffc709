/*
 * Lets the user pick a JSON file and checks that it deserializes into a Cache with at least one
 * entity descriptor. It then copies the file into the .studio folder beside the solution under a
 * fixed name. A rejected file shows a message dialog and nothing is copied.
 */
using System.IO;
using System.Text.Json;
using Microsoft.Win32;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.Resources;
using solroFen.Studio.InformationService.CacheStorage;

namespace solroFen.Studio.Core.Shell;

internal class WebserviceCacheImporter
{
    /// <summary>
    /// Because the target name is fixed, each import replaces the previously imported file.
    /// </summary>
    private const string _externalCacheFileName = "remoteCache.json";

    private readonly IDialogPresenter _dialogPresenter;

    internal WebserviceCacheImporter(IDialogPresenter dialogPresenter)
    {
        _dialogPresenter = dialogPresenter;
    }
    
    internal void ImportWerserviceCache(Solution solution)
    {
        // Configure open file dialog box
        var dialog = new OpenFileDialog()
        {
            Filter = "Json files (*.json)|*.json"
        };

        bool? result = dialog.ShowDialog();

        // A cancelled or closed dialog gives false or null, so only an explicit true continues.
        if (result == true)
        {
            // Open document
            using var reader = new StreamReader(dialog.FileName);
            
            var jsonString = reader.ReadToEnd();
            try
            {
                // The literal null deserializes to null, while malformed JSON throws
                // JsonException, which is handled below.
                Cache? cache = JsonSerializer.Deserialize<Cache>(jsonString);
                if (cache == null)
                {
                    _dialogPresenter.ShowContentDialog(message: Translations.NotReadableCache);
                    return;
                }
                  
                if (cache.EntityDescriptors == null || cache.EntityDescriptors.Count == 0)
                {
                    _dialogPresenter.ShowContentDialog(message: Translations.NoClassExistInCacheMessage);
                    return;
                }

                // The solution Id is used as a file path, so C:\Work\App.sln gives
                // C:\Work\.studio\remoteCache.json as the target.
                var path = Path.GetDirectoryName(solution.Id);
                var fullPath = Path.Combine(path!, ".studio");

                // The user's file is copied byte for byte rather than re-serialized from the
                // parsed cache.
                File.Copy(dialog.FileName, Path.Combine(fullPath, _externalCacheFileName), true);
                
            }
            catch (JsonException jsonException)
            {
                _dialogPresenter.ShowContentDialog(message: Translations.NotReadableCache);
                return;
            }


        }
    }
    
}
