/*
 * Converts a Solution to and from SolutionData through Newtonsoft.Json, with one method for each
 * part of the model. Loading runs in a fixed order: classes, attributes, back references,
 * settings, languages, then projects, each handed to IProjectRepository. Links between classes and
 * attributes are stored by name and resolved back into objects while loading. The password goes
 * through StringProtector on both save and load. Create, save and rename all work on the file path
 * held in the solution Id.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;

namespace solroFen.Studio.Core.FileStorage
{
    /// <summary>
    /// Reads and writes the solution file as indented UTF-8 JSON with a ".wfs" extension; the
    /// solution Id is the absolute file path.
    /// </summary>
    public class SolutionRepository : ISolutionRepository
    {
        private readonly IProjectRepository _projectRepository;
        private readonly Workspace _workspace;
        private readonly ILogger _logger;
        /// <summary>
        /// One parser and one protector instance serve every load and save call of this repository.
        /// </summary>
        private readonly CustomPropertiesParser _customPropertiesParser = new();
        private readonly StringProtector _stringProtector = new();

        public SolutionRepository(ILogger logger, IProjectRepository projectRepository, Workspace workspace)
        {
            _logger = logger;
            _projectRepository = projectRepository;
            _workspace = workspace;
        }

        /// <summary>
        /// For title "Shop" and location "C:\Work" the solution becomes "C:\Work\Shop\Shop.wfs". An
        /// existing folder is reused, and a solution file already there is overwritten by the save.
        /// </summary>
        public Solution CreateSolution(string title, string location)
        {
            //Set up folder
            var solutionFolder = Path.Combine(location, title);
            EnsureDirectoryExists(solutionFolder);

            var solution = new Solution(Path.Combine(solutionFolder, title + ".wfs"), title, _workspace);

            //save file
            SaveSolution(solution);
            // The result of SaveSolution is ignored here, so a solution is returned even when its
            // folder path yields no directory.
            return solution;
        }

        /// <summary>
        /// Only checks that the file exists; content that fails to parse is found later by
        /// LoadSolution.
        /// </summary>
        public bool CanLoadSolution(string solutionId)
        {
            return File.Exists(solutionId);
        }

        /// <summary>
        /// Returns null in three cases: the file is missing, the JSON deserializes to null, or a
        /// JsonException is thrown, which is logged. Other exceptions, such as IO errors, propagate
        /// to the caller.
        /// </summary>
        public Solution? LoadSolution(string solutionId)
        {
            if (!CanLoadSolution(solutionId))
            {
                return null;
            }

            try
            {
                var content = File.ReadAllText(solutionId);
                var solutionData = JsonConvert.DeserializeObject<SolutionData>(content);

                if (solutionData == null)
                {
                    return null;
                }

                // The title comes from the file name, not from the JSON, so a renamed file loads
                // under its new name.
                var title = Path.GetFileNameWithoutExtension(solutionId);
                // IsLoading is held true while the collections are filled.
                var solution = new Solution(solutionId, title, _workspace)
                {
                    IsLoading = true
                };
                // Classes must be loaded before attributes, because attributes resolve reference
                // classes and back references among the already loaded classes.
                LoadClasses(solutionData, solution);
                LoadAttributes(solutionData, solution);
                LoadBackReferences(solutionData, solution);
                LoadSettings(solutionData, solution);
                LoadLanguages(solutionData, solution);
                // Projects load last; each broken one arrives as a FaultyProject and is still
                // added.
                LoadProjects(solutionData, solution);
                solution.IsLoading = false;

                return solution;
            }
            catch (JsonException ex)
            {
                _logger.Log($"Exception while trying to load a solution: {ex.Message}");

            }

            return null;
        }

        /// <summary>
        /// The stored CountryCode becomes the language's RegionCode. Each translation is created
        /// with its owning language before the language is added to the solution.
        /// </summary>
        private void LoadLanguages(SolutionData solutionData, Solution solution)
        {
            foreach (var language in solutionData.Languages)
            {
                var loadedLanguage = new Language(solution)
                {
                    Id = language.Id,
                    LanguageCode = language.LanguageCode,
                    RegionCode = language.CountryCode,
                    LanguageName = language.LanguageName,
                    RegionName = language.RegionName,
                    IsDefault = language.IsDefault
                };
                foreach (var translation in language.Translations)
                {
                    loadedLanguage.Translations.Add(new Translation(loadedLanguage)
                    {
                        Id = translation.Id,
                        Key = translation.Key,
                        Value = translation.Value
                    });
                }
                solution.Languages.Add(loadedLanguage);
            }
        }

        private void LoadProjects(SolutionData solutionData, Solution solution)
        {
            // Without a directory part in the solution Id, no projects are loaded and the solution
            // stays empty of projects.
            var directory = Path.GetDirectoryName(solution.Id);
            if (directory == null)
            {
                return;
            }

            // Each entry is a project Id exactly as SaveSolution wrote it, and projects are added
            // in stored order.
            foreach (var p in solutionData.Projects)
            {
                var project = _projectRepository.LoadProject(p, solution);
                solution.Add(project);
            }
        }

        private void LoadSettings(SolutionData solutionData, Solution solution)
        {
            solution.Settings.WebServiceUrl = solutionData.Settings.WebServiceUrl;
            solution.Settings.Username = solutionData.Settings.Username;
            // A password that cannot be decrypted, for example one written by another Windows
            // user, comes back as the stored text unchanged.
            solution.Settings.Password = _stringProtector.Unprotect(solutionData.Settings.Password);
        }

        /// <summary>
        /// Only Ids, names and custom properties are set here; attributes are filled in by
        /// LoadAttributes.
        /// </summary>
        private void LoadClasses(SolutionData solutionData, Solution solution)
        {
            foreach (var classData in solutionData.Classes)
            {
                var domainClass = new DomainClass(solution)
                {
                    Id = classData.Id,
                    Name = classData.Name
                };

                _customPropertiesParser.LoadCustomProperties(domainClass, classData);
                solution.Classes.Add(domainClass);
            }
        }

        private void LoadAttributes(SolutionData solutionData, Solution solution)
        {
            foreach (var classData in solutionData.Classes)
            {
                // Classes are matched by name, so two classes with the same name all receive
                // attributes through the first of them.
                var domainClass = solution.Classes.FirstOrDefault(c => c.Name == classData.Name);
                if (domainClass == null)
                {
                    continue;
                }

                foreach (var attributeData in classData.Attributes)
                {
                    // References are saved by name; when the name does not match, the value is
                    // tried as an Id through LegacyParser.
                    var referenceClass = solution.Classes.FirstOrDefault(c => c.Name == attributeData.ReferenceClass);
                    if (referenceClass == null)
                    {
                        referenceClass = LegacyParser.GetClassById(solution, attributeData.ReferenceClass);
                    }
                    // At this point only attributes of classes handled earlier, and earlier
                    // attributes of the same class, can be found; a miss leaves the back reference
                    // null until LoadBackReferences runs.
                    var backReference = FindBackReference(referenceClass, attributeData.BackReference);

                    var result = new DomainAttribute(domainClass)
                    {
                        Id = attributeData.Id,
                        Name = attributeData.Name,
                        ReferenceClass = referenceClass,
                        BackReference = backReference
                    };

                    // Custom properties are loaded before the attribute is added to its class.
                    _customPropertiesParser.LoadCustomProperties(result, attributeData);
                    domainClass.Attributes.Add(result);
                }
            }
        }

        /// <summary>
        /// A back reference to an attribute of a class listed later is not loaded yet when its
        /// attribute is read, so it is resolved here, once all attributes exist.
        /// </summary>
        private void LoadBackReferences(SolutionData solutionData, Solution solution)
        {
            // A lookup is used so duplicate attribute Ids do not throw; the first attribute with a
            // given Id is the one updated.
            var attributes = solution.Classes.SelectMany(c => c.Attributes).ToLookup(a => a.Id);
            foreach (var attributeData in solutionData.Classes.SelectMany(c => c.Attributes))
            {
                var attribute = attributes[attributeData.Id].FirstOrDefault();
                // Attributes whose back reference is already resolved, or that stored none, are
                // left unchanged.
                if (attribute is null || attribute.BackReference is not null || attributeData.BackReference == null)
                {
                    continue;
                }

                attribute.BackReference = FindBackReference(attribute.ReferenceClass, attributeData.BackReference);
            }
        }

        /// <summary>
        /// Back references are saved by name; when the name does not match, the value is tried as an
        /// Id through LegacyParser.
        /// </summary>
        private static DomainAttribute? FindBackReference(DomainClass? referenceClass, string? backReference)
        {
            return referenceClass?.Attributes.FirstOrDefault(a => a.Name == backReference)
                ?? LegacyParser.GetAttributeById(referenceClass, backReference);
        }

        /// <summary>
        /// Returns false only when the solution Id has no directory part; IO failures while writing
        /// throw instead.
        /// </summary>
        public bool SaveSolution(Solution solution)
        {
            var solutionFolder = Path.GetDirectoryName(solution.Id);
            if (solutionFolder == null)
            {
                return false;
            }

            EnsureDirectoryExists(solutionFolder);

            // Projects are written as their Ids only, and the password is encrypted before it is
            // stored.
            var data = new SolutionData()
            {
                Projects = solution
                    .Projects
                    .Select(p => p.Id)
                    .ToArray(),
                Settings = new SolutionSettingsData
                {
                    WebServiceUrl = solution.Settings.WebServiceUrl,
                    Username = solution.Settings.Username,
                    Password = _stringProtector.Protect(solution.Settings.Password)
                },
                Languages = solution.Languages.Select(l => new LanguageData
                {
                    Id = l.Id,
                    LanguageCode = l.LanguageCode,
                    CountryCode = l.RegionCode,
                    LanguageName = l.LanguageName,
                    RegionName = l.RegionName,
                    IsDefault = l.IsDefault,
                    Translations = l.Translations.Select(t => new TranslationData
                    {
                        Id = t.Id,
                        Key = t.Key,
                        Value = t.Value
                    }).ToArray()
                }).ToArray()

            };

            foreach (var domainClass in solution.Classes)
            {
                // The class is saved with its Id and name; links from attributes use the names,
                // matching the name lookup in LoadAttributes.
                var classData = new ClassData()
                {
                    Id = domainClass.Id,
                    Name = domainClass.Name
                };

                foreach (var attribute in domainClass.Attributes)
                {
                    var attributeData = new AttributeData()
                    {
                        Id = attribute.Id,
                        Name = attribute.Name,
                        ReferenceClass = attribute.ReferenceClass?.Name,
                        BackReference = attribute.BackReference?.Name,
                    };

                    _customPropertiesParser.SaveCustomProperties(attribute, attributeData);
                    classData.Attributes.Add(attributeData);
                }

                // Custom properties of the class are saved after all of its attributes have been
                // added.
                _customPropertiesParser.SaveCustomProperties(domainClass, classData);
                data.Classes.Add(classData);
            }


            var dataString = JsonConvert.SerializeObject(data, Formatting.Indented);
            // WriteAllText replaces the whole file. The Id is known to be non-null here, because a
            // null Id makes GetDirectoryName return null above.
            File.WriteAllText(solution.Id!, dataString, System.Text.Encoding.UTF8);
            // The modified flag is cleared only after the write succeeded; a failing write throws
            // and leaves it set.
            solution.IsModified = false;
            return true;
        }

        /// <summary>
        /// CreateDirectory also creates any missing parent directories.
        /// </summary>
        private void EnsureDirectoryExists(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Only the file is renamed; the folder stays. "C:\Work\Shop\Shop.wfs" renamed to "Store"
        /// becomes "C:\Work\Shop\Store.wfs".
        /// </summary>
        public bool RenameSolution(Solution solution, string newName)
        {
            var fullPath = Path.GetDirectoryName(solution.Id!);
            if (fullPath == null)
            {
                return false;
            }
            var newFullName = Path.Combine(fullPath, newName + ".wfs");

            // An existing target file is never overwritten; the rename just reports failure.
            if (File.Exists(newFullName))
            {
                return false;
            }

            try
            {
                // Any exception from the move, such as a missing source or denied access, is
                // turned into a false result.
                File.Move(solution.Id!, newFullName);

            }
            catch (Exception)
            {
                return false;
            }

            // The Id and Name change only after the move succeeded, so a failed rename leaves the
            // model matching the disk. IsModified is not touched.
            solution.Id = newFullName;
            solution.Name = newName;
            return true;
        }
    }
}
