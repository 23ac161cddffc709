/*
 * Presents the active solution's translations as a grid with one row per distinct key, a name
 * column and one value column per language. Each row holds one TranslationViewModel per language,
 * and value columns bind to them by index, so a row's Translations must follow the order of
 * Languages. Columns and rows are rebuilt when the active solution or its language list changes.
 * Single translations added or removed in a language are merged into the rows. Rows added, removed
 * or renamed in the grid are pushed back through ITranslationManager. The export command writes
 * the current rows to an xlsx file.
 */
using Microsoft.Win32;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Localization.Properties;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace solroFen.Studio.Core.Localization
{
    public class TranslationsViewModel : ObservableObject, IDockableWindow
    {
        private readonly ITranslationManager _manager;
        private readonly INameGenerator _nameGenerator;
        /// <summary>
        /// Set while rows are rebuilt or row edits are being pushed out, so that Rows and
        /// Translations notifications caused by that work are ignored.
        /// </summary>
        private bool _updatingRows;
        private readonly IExcelFileConverter _excelFileConverter;
        private readonly ILogger _logger;
        private string TranslationsExportPath { get; set; } = string.Empty;
        /// <summary>
        /// Rebuilt by BuildColumns; the view mirrors this collection because grid columns cannot be
        /// bound.
        /// </summary>
        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();
        public ObservableCollection<RowViewModel> Rows { get; } = new ObservableCollection<RowViewModel>();

        public TranslationsViewModel(Workspace workspace, ITranslationManager manager, INameGenerator nameGenerator, IExcelFileConverter excelFileConverter, ILogger logger)
        {
            Workspace = workspace;
            _manager = manager;
            _nameGenerator = nameGenerator;
            _excelFileConverter = excelFileConverter;
            _logger = logger;
            // Weak subscriptions, so the workspace and the grid's row collection do not keep this
            // view model alive.
            CollectionChangedEventManager.AddHandler(Rows, OnRowsCollectionChanged);
            PropertyChangedEventManager.AddHandler(Workspace, Workspace_PropertyChanged, string.Empty);
            if(Workspace.ActiveSolution != null)
            {
                CollectionChangedEventManager.AddHandler(Workspace.ActiveSolution.Languages, OnLanguagesChanged);
            }
            Build();
            ExportTranslationsCommand = new Command(ExportTranslations);
        }

        private void Workspace_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Workspace.ActiveSolution))
            {
                if(Workspace.ActiveSolution != null)
                {
                    // Subscribes to the new solution's language list before rebuilding. When the
                    // solution becomes null, Build leaves Columns empty.
                    CollectionChangedEventManager.AddHandler(Workspace.ActiveSolution.Languages, OnLanguagesChanged);
                }
                Build();
            }
        }

        private void OnLanguagesChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            Build();
        }

        private void Build()
        {
            // Columns come first so that the rows built next line up with one value column per
            // current language.
            BuildColumns();
            BuildRows();
        }

        private void BuildColumns()
        {
            Columns.Clear();
            // With no languages not even the key column is shown, so the grid stays empty.
            if(Workspace.ActiveSolution is not null && Workspace.ActiveSolution.Languages.Any())
            {
                AddKeyColumn();
                for(int i = 0; i < Workspace.ActiveSolution.Languages.Count; ++i)
                {
                    AddValueColumn(i);
                }
            }
        }

        private void AddKeyColumn()
        {
            Columns.Add(new DataGridTextColumn
            {
                Header = Resources.Name,
                Binding = new Binding(nameof(RowViewModel.Name)),
                SortDirection = ListSortDirection.Ascending,
                ElementStyle = Application.Current.FindResource("DataGridTextColumnElementStyle") as Style,
                EditingElementStyle = Application.Current.FindResource("DataGridTextColumnEditingElementStyle") as Style,
            });
        }

        private void AddValueColumn(int i)
        {
            if(Workspace.ActiveSolution is null)
            {
                return;
            }

            Language language = Workspace.ActiveSolution.Languages[i];
            // Removing before adding leaves exactly one handler on the language's Translations,
            // however often the columns are rebuilt.
            CollectionChangedEventManager.RemoveHandler(language.Translations, Translations_CollectionChanged);
            CollectionChangedEventManager.AddHandler(language.Translations, Translations_CollectionChanged);
            
            var textBlock = new TextBlock();
            // One-way binding on the header, so renaming a language updates its column header
            // without a rebuild.
            var binding = new Binding(nameof(Language.Description))
            {
                Source = language,
                Mode = BindingMode.OneWay
            };
            textBlock.SetBinding(TextBlock.TextProperty, binding);

            var textColumn = new DataGridTextColumn
            {
                Header = textBlock,
                Binding = new Binding($"Translations[{i}].{nameof(TranslationViewModel.Value)}") { Mode = BindingMode.TwoWay },
                ElementStyle = Application.Current.FindResource("DataGridTextColumnElementStyle") as Style,
                EditingElementStyle = Application.Current.FindResource("DataGridTextColumnEditingElementStyle") as Style,
            };
            Columns.Add(textColumn);
        }

        private void Translations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_updatingRows)
            {
                return;
            }

            // A reset gives no item lists, so everything is rebuilt from scratch.
            if(e.Action == NotifyCollectionChangedAction.Reset)
            {
                Build();
                return;
            }

            // A removed translation is detached from its row's cell. The row itself is dropped
            // only when no language still has a translation with that key.
            foreach(var oldTranslation in e.OldItems?.OfType<Translation>() ?? Array.Empty<Translation>())
            {
                RowViewModel? row = Rows.FirstOrDefault(r => r.Name == oldTranslation.Key);
                if(row is not null)
                {
                    TranslationViewModel? translationViewModel = row
                        .Translations
                        .FirstOrDefault(t => t.Translation == oldTranslation);
                    if(translationViewModel is not null)
                    {
                        translationViewModel.Translation = null;
                    }

                    // The comparison with false also skips removal when there is no active
                    // solution, because the null-conditional result is then null.
                    if(Workspace.ActiveSolution?.Languages.SelectMany(l => l.Translations).Any(t => t.Key == oldTranslation.Key) == false)
                    {
                        Rows.Remove(row);
                    }
                }
            }

            // An added translation whose key has no row gets a new row. Rows.Add then runs
            // OnRowsCollectionChanged, which creates that row's per-language view models and
            // watches its Name.
            foreach(var newTranslation in e.NewItems?.OfType<Translation>() ?? Array.Empty<Translation>())
            {
                RowViewModel? row = Rows.FirstOrDefault(r => r.Name == newTranslation.Key);
                if(row is null)
                {
                    row = new RowViewModel
                    {
                        Name = newTranslation.Key,
                    };
                    Rows.Add(row);
                }

                TranslationViewModel? translation = row
                    .Translations
                    .FirstOrDefault(t => t.Language.Translations == sender);
                // A cell that already holds a translation is left alone, so an existing link is
                // never replaced.
                if(translation is not null && translation.Translation is null)
                {
                    translation.Translation = newTranslation;
                }
            }
        }

        private void BuildRows()
        {
            // The guard keeps OnRowsCollectionChanged from running for each Add below. Otherwise
            // every row would get its translations added twice and a second Name handler.
            _updatingRows = true;
            Rows.Clear();

            if (Workspace.ActiveSolution == null)
                return;

            // Distinct keys across all languages. For example, keys Title in one language and
            // Title plus Help in another give two rows.
            foreach (string key in Workspace.ActiveSolution.Languages.SelectMany(l => l.Translations).Select(t => t.Key).Distinct())
            {
                var row = new RowViewModel
                {
                    Name = key,
                };
                // Translations are attached before the row enters Rows, so its bindings find every
                // index filled.
                AddTranslations(row);
                PropertyChangedEventManager.AddHandler(row, Row_PropertyChanged, string.Empty);
                Rows.Add(row);
            }

            _updatingRows = false;
        }

        private void AddTranslations(RowViewModel row)
        {
            if(Workspace.ActiveSolution is null)
            {
                return;
            }

            // Walks languages in order and gives the row one view model per language, linked to
            // that language's translation with the row's key or to none. Existing view models are
            // kept, so a repeated call adds nothing. For a new row this yields Languages order,
            // which the Translations[i] bindings rely on.
            var languages = Workspace.ActiveSolution.Languages.ToList();
            for(int i = 0; i < languages.Count; ++i)
            {
                Language language = languages[i];

                Translation? translation = language
                    .Translations
                    .FirstOrDefault(t => t.Key == row.Name);

                TranslationViewModel? translationViewModel = row
                    .Translations
                    .FirstOrDefault(t => t.Language == language);
                if (translationViewModel is null)
                {
                    translationViewModel = new TranslationViewModel(translation, row.Name, language, _manager);
                    row.Translations.Add(translationViewModel);
                }
            }
        }

        /// <summary>
        /// Handles rows added or removed from the grid itself. A removed row deletes each of its
        /// translations through the manager. An added row gets empty per-language cells and a Name
        /// watcher.
        /// </summary>
        private void OnRowsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_updatingRows)
            {
                return;
            }

            if (Workspace.ActiveSolution is null)
            {
                return;
            }

            // Set so that the Translations notifications raised while deleting are not merged back
            // into Rows.
            _updatingRows = true;

            foreach (RowViewModel r in e.OldItems?.OfType<RowViewModel>() ?? Array.Empty<RowViewModel>())
            {
                foreach (TranslationViewModel t in r.Translations)
                {
                    t.Delete();
                }
            }

            foreach (RowViewModel r in e.NewItems?.OfType<RowViewModel>() ?? Array.Empty<RowViewModel>())
            {
                AddTranslations(r);
                PropertyChangedEventManager.AddHandler(r, Row_PropertyChanged, string.Empty);
            }

            _updatingRows = false;
        }

        private void Row_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RowViewModel.Name) && sender is RowViewModel rowViewModel)
            {
                // The new name is made unique against all other rows before it is used as a key.
                // Each cell then takes the key: cells with a translation rename it through the
                // manager, and empty cells keep it for their first value.
                rowViewModel.Name = _nameGenerator.GenerateUniqueName(rowViewModel.Name, Rows.Except([rowViewModel]).Select(g => g.Name));
                foreach (TranslationViewModel translation in rowViewModel.Translations)
                {
                    translation.Key = rowViewModel.Name;
                }
            }
        }

        public string Title => Resources.Translations;

        public string Id => "Pit.Studio.Translations";

        public Workspace Workspace { get; }

        public ICommand ExportTranslationsCommand { get; }

        /// <summary>
        /// The folder is chosen first, and cancelling the dialog ends the export without any
        /// message.
        /// </summary>
        private void ExportTranslations()
        {
            string exportFolderPath = BrowseFolder();
            if (string.IsNullOrEmpty(exportFolderPath))
            {
                return;
            }

            // The name carries a timestamp to the second, so exports into the same folder get
            // separate files unless two happen within one second.
            string exportFileName = $"{DateTime.Now:yyyyMMdd_HHmmss}_translations.xlsx";
            string path = Path.Combine(exportFolderPath, exportFileName);

            if (Workspace.ActiveSolution is null)
            {
                _logger.Log("The translations can not be exported, since there is no active solution.");
                return;
            }

            DataTable dataTable = new DataTable();
            // The column layout matches the grid: the name, then one column per language
            // description in Languages order. DataTable.Columns.Add throws a
            // DuplicateNameException if two languages share a description.
            dataTable.Columns.Add(Resources.Name);

            for (var i = 0; i < Workspace.ActiveSolution.Languages.Count; ++i)
            {
                Language language = Workspace.ActiveSolution.Languages[i];
                dataTable.Columns.Add(language.Description);
            }

            foreach (RowViewModel row in Rows)
            {
                DataRow dataRow = dataTable.NewRow();

                dataRow[0] = row.Name;

                for (var j = 0; j < row.Translations.Count; ++j)
                {
                    TranslationViewModel translation = row.Translations[j];
                    // Index j + 1 assumes each row's translations follow Languages order, as
                    // AddTranslations builds them.
                    dataRow[j + 1] = translation.Value;
                }

                dataTable.Rows.Add(dataRow);
            }

            var sortedDataTable = SortDataTable(dataTable);
            // Sorting by name gives the file a stable row order. The converter reports success or
            // failure, which is only logged.
            if (_excelFileConverter.ConvertDataTableToExcel(sortedDataTable, path))
            {
                _logger.Log($"The translations has been successfully exported to '{path}'.");
            }
            else
            {
                _logger.Log($"The translations could not be exported to '{path}'.");
            }
        }

        private DataTable SortDataTable(DataTable dataTable)
        {
            // The view sorts by the name column ascending, and ToTable copies the rows in that
            // order into a new table.
            DataView dataView = dataTable.DefaultView;
            dataView.Sort = $"{Resources.Name} ASC";
            return dataView.ToTable();
        }

        private string BrowseFolder()
        {
            // Opens in the last folder used for an export when one is stored, otherwise in the
            // user's Documents folder.
            var openFolderDialog = new OpenFolderDialog
            {
                Multiselect = false,
                Title = Resources.ChooseFolderPath,
                InitialDirectory = Properties.Settings.Default.LastTranslationsExportPath ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            };

            if(openFolderDialog.ShowDialog() == true)
            {
                // The choice is saved to the user settings so the next export starts there.
                Properties.Settings.Default.LastTranslationsExportPath = openFolderDialog.FolderName;
                Properties.Settings.Default.Save();
                return openFolderDialog.FolderName;
            }

            // An empty result means the dialog was cancelled, and ExportTranslations then stops.
            return string.Empty;
        }
    }
}
