/*
 * Keeps a list entity of the workflow editor in sync with its view: one ColumnViewModel per model
 * column, plus editable view models for the heading, mode, sort field and sort direction. Edits
 * made here are passed to IListManager rather than assigned to the model. Model changes come back
 * through Model_PropertyChanged and the columns' CollectionChanged handler, which update the view
 * models. A text preview is kept in PreviewItems. UpdatePreviewDataRequirements tells the preview
 * provider which attributes to fetch for the bound class, and BuildPreview turns up to five
 * fetched entities into cells, rebuilding again whenever a PreviewUpdatedMessage names the bound
 * class.
 */
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using static solroFen.Studio.Core.Contract.Extensions.TaskExtensions;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List
{
    public class ListViewModel : BarViewViewModel<solroFen.Studio.Web.Entities.List>
    {
        /// <summary>
        /// The view model never assigns Model properties itself. Title, mode, sorting, filter file,
        /// class and columns are changed only through this manager, and the visible state follows
        /// from the model's notifications.
        /// </summary>
        private readonly IListManager _manager;
        private readonly IPreviewEntityProvider _previewEntityProvider;
        /// <summary>
        /// Maps a column's attribute plus its color attribute to the key that holds the color value
        /// in preview data. The same mapping is used when requesting attributes and when reading
        /// rows, so both sides agree on the key.
        /// </summary>
        private readonly ColorAttributeConverter _converter;

        /// <summary>
        /// Kept in the same order as Model.Columns by List_ColumnsChanged and ResetColumns, so
        /// model indices can be used directly on this collection.
        /// </summary>
        public ObservableCollection<ColumnViewModel> Columns { get; } = [];

        /// <summary>
        /// Flat, row-major grid of cells. For example, 3 preview entities and 2 columns give 6
        /// items: row 1 column 1, row 1 column 2, row 2 column 1, and so on.
        /// </summary>
        public ObservableCollection<IPreviewItem> PreviewItems { get; } = [];

        public ListViewModel(WebWorkflowEditorViewModel editor, solroFen.Studio.Web.Entities.List model, IMessageBroker messageBroker, IPreviewEntityProvider previewEntityProvider, IListManager listManager, IButtonManager buttonManager, ColorAttributeConverter converter) : base(editor, model, buttonManager)
        {
            // Store services for later usage
            this._previewEntityProvider = previewEntityProvider;
            this._manager = listManager;
            this._converter = converter;

            // Subscribe to CollectionChanged event of Columns
            System.Collections.Specialized.CollectionChangedEventManager.AddHandler(model.Columns, this.List_ColumnsChanged);

            // Initialize properties
            Heading = InitializeHeading(model);
            // These view models must exist before ResetColumns and the preview calls below,
            // because UpdatePreviewDataRequirements and BuildPreview read SortField and
            // SortDirection.
            Mode = BuildMode(model);
            SortField = InitializeSortField(model);
            SortDirection = InitializeSortDirection(model);

            // Subscribe to updates of preview items
            messageBroker.Subscribe<solroFen.Studio.Core.Contract.Internal.Messages.PreviewUpdatedMessage>(this.PreviewUpdated);

            // Initialize all columns
            ResetColumns();

            // Update the preview
            UpdatePreviewDataRequirements();
            // The requirement update is fire-and-forget, so this first build uses whatever the
            // provider already holds. PreviewUpdated rebuilds once refreshed data for the bound
            // class is announced.
            BuildPreview();
        }

        public override string TypeName => Translations.List;

        public EnumViewModel<ListMode> Mode { get; }

        /// <summary>
        /// Edges may leave a list only in ChildSelectionList mode. Model_PropertyChanged raises a
        /// change for this property whenever Mode changes.
        /// </summary>
        public override bool IsEdgeSource => base.IsEdgeSource && Model.Mode == ListMode.ChildSelectionList;

        public Reference<solroFen.Studio.Core.Entities.Domain.DomainAttribute> SortField { get; }

        public EnumViewModel<SortDirection> SortDirection { get; }

        /// <summary>
        /// Columns are included so the editor treats them as children of this list.
        /// </summary>
        public override IEnumerable<IWorkflowItemViewModel> Items =>
            base.Items.Concat(Columns);

        public TranslatableTextViewModel Heading { get; }

        public string FilterFile
        {
            get => Model.FilterFile;
            // The setter does not store the value here. The getter keeps reading Model.FilterFile,
            // and the FilterFile case in Model_PropertyChanged notifies the view.
            set => this._manager.SetFilterFile(Model, value);
        }

        private TranslatableTextViewModel InitializeHeading(solroFen.Studio.Web.Entities.List list)
        {
            TranslatableTextViewModel heading = Editor.CreateTranslatableText(list);
            // A null title is shown as an empty string.
            heading.Text = Model.Title ?? string.Empty;
            System.ComponentModel.PropertyChangedEventManager.AddHandler(heading, this.Heading_TextChanged, nameof(TranslatableTextViewModel.Text));
            return heading;
        }

        private EnumViewModel<ListMode> BuildMode(solroFen.Studio.Web.Entities.List list)
        {
            // Descriptions are looked up in the resources by enum member name.
            // ResourceManager.GetString yields null when no entry exists.
            EnumViewModel<ListMode> model = new(item => new EnumItem<ListMode>() { Value = item, Description = Translations.ResourceManager.GetString(item.ToString()) });
            // The selection is set before the handler is attached, so restoring the stored mode
            // does not call SetMode. The sort direction setup uses the same order.
            model.SelectedItem = model.Items.FirstOrDefault(ct => ct.Value == list.Mode);
            System.ComponentModel.PropertyChangedEventManager.AddHandler(model, this.Mode_SelectedItemChanged, nameof(EnumViewModel<ListMode>.SelectedItem));
            return model;
        }

        private Reference<solroFen.Studio.Core.Entities.Domain.DomainAttribute> InitializeSortField(solroFen.Studio.Web.Entities.List list)
        {
            // The attribute source is a lambda, so the selector reads the bound class's simple
            // attributes when it opens and sees later binding changes. With no class bound it
            // offers an empty list.
            Reference<solroFen.Studio.Core.Entities.Domain.DomainAttribute> model =
                new(new AttributeSelector(() => Binding.ReferencedItem?.Attributes ?? [], AttributeType.SimpleAttributes).SelectDomainAttribute,
                list.SortField);

            // The initial sort field is passed through the constructor before this handler is
            // attached, so it is not written back to the model.
            System.ComponentModel.PropertyChangedEventManager.AddHandler(model, this.SortField_ReferencedItemChanged, nameof(Reference<solroFen.Studio.Core.Entities.Domain.DomainAttribute>.ReferencedItem));

            return model;
        }

        private EnumViewModel<SortDirection> InitializeSortDirection(solroFen.Studio.Web.Entities.List list)
        {
            EnumViewModel<SortDirection> model = new(this.CreateSortDirection);
            model.SelectedItem = model.Items.FirstOrDefault(i => i.Value == list.SortDirection);
            System.ComponentModel.PropertyChangedEventManager.AddHandler(model, this.SortDirection_SelectedItemChanged, nameof(EnumViewModel<SortDirection>.SelectedItem));
            return model;
        }

        private EnumItem<SortDirection> CreateSortDirection(SortDirection direction)
        {
            return new EnumItem<SortDirection>()
            {
                Value = direction,
                Description = Translations.ResourceManager.GetString(direction.ToString())
            };
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            List<MenuDefinition> definitions = base.BuildContextMenuInternal();

            // Adds the column creation entry to the inherited menu entries.
            definitions.AddRange([
                // List
                new MenuDefinition("List.CreateColumn", Translations.CreateColumnAccessText, commandId: "Pit.Studio.Web.CreateColumn", icon: "ColumnIcon", group: "0_General"),
            ]);

            return definitions;
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            List<PropertyDefinition> properties = base.BuildPropertiesOverride();

            // List: specific properties
            properties.Add(new ListPropertyDefinition(nameof(Model.Columns), Translations.Columns, Translations.ColumnsDescription, this.MoveColumn, this.CreateAndSelectColumns, this.RemoveColumn, "ColumnIcon", Translations.General, 100)
            {
                Items =
                [
                    new PropertyDefinition(nameof(Column.Attribute), Translations.Attribute, Translations.ColumnAttributeDescription, "AttributeIcon")
                ]
            });

            properties.Add(new PropertyDefinition(nameof(Model.Mode), Translations.ListMode, Translations.ListModeDescription, "TypeIcon", Translations.Behavior, 0, 20));
            properties.Add(new PropertyDefinition(nameof(Model.FilterFile), Translations.FilterFile, Translations.FilterFileDescription, "FilterIcon", Translations.Behavior, 200, 20));
            // Sort field and direction stay read-only while no class is bound. A Binding change
            // rebuilds the properties in Model_PropertyChanged, which re-evaluates these flags.
            properties.Add(new PropertyDefinition(nameof(Model.SortField), Translations.SortField, Translations.SortFieldDescription, "AttributeIcon", Translations.Behavior, 201, 20) { IsExclusive = true, IsReadOnly = Binding?.ReferencedItem == null });
            properties.Add(new PropertyDefinition(nameof(Model.SortDirection), Translations.SortDirection, Translations.SortDirectionDescription, "SortIcon", Translations.Behavior, 202, 20) { IsReadOnly = Binding?.ReferencedItem == null });

            // Editing the heading
            properties.Add(new PropertyDefinition(nameof(Heading), Translations.Title, Translations.SimpleTitleDescription, "HeaderIcon", Translations.Header, 1, 10));

            return properties;
        }

        /// <summary>
        /// Lets the user pick several complex attributes of the bound class and creates one column
        /// for each. Cancelling or picking nothing returns without changes.
        /// </summary>
        internal void CreateAndSelectColumns()
        {
            SelectResult<solroFen.Studio.Core.Entities.Domain.ComplexAttribute> result = new AttributeSelector(() => Binding?.ReferencedItem?.Attributes ?? [], AttributeType.ComplexAttributes, selectMultiple: true).SelectComplexAttribute();

            if (!result.Result.Any())
            {
                return;
            }

            // Create columns and select all
            IEnumerable<ColumnViewModel> columnModels = this._manager.CreateColumns(Model, [.. result.Result.OfType<solroFen.Studio.Core.Entities.Domain.ComplexAttribute>()])
                                                                     .Select(c => Columns.FirstOrDefault(i => i.Model == c)).OfType<ColumnViewModel>();
            // Each created column is matched to the view model that List_ColumnsChanged added
            // during CreateColumns. Columns without a view model become null and are dropped by
            // OfType, so only found ones are selected.
            Editor.SelectRange(columnModels);
        }

        private void MoveColumn(int oldIndex, int newIndex)
        {
            // Only the model is moved. The matching move in Columns happens in the Move branch of
            // List_ColumnsChanged.
            this._manager.MoveColumn(Model, oldIndex, newIndex);
        }

        /// <summary>
        /// Called from the property grid with a view model. Any other object is ignored. Deletion
        /// goes to the model, and the view model is removed later by the collection handler.
        /// </summary>
        private void RemoveColumn(object column)
        {
            if (column is ColumnViewModel model)
            {
                this._manager.DeleteColumn(model.Model);
            }
        }

        private void Mode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // If nothing is selected, the mode falls back to ChildSelectionList.
            this._manager.SetMode(Model, Mode.SelectedItem?.Value ?? ListMode.ChildSelectionList);
        }

        private void SortDirection_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // If nothing is selected, the direction falls back to Ascending.
            this._manager.SetSortDirection(Model, SortDirection.SelectedItem?.Value ?? solroFen.Studio.Web.Entities.SortDirection.Ascending);
        }

        protected override void OnBindingChanged()
        {
            // Only forwards the new class to the model. The resulting Binding change rebuilds the
            // property list in Model_PropertyChanged.
            this._manager.SetClass(Model, Binding.ReferencedItem);
        }

        private void SortField_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            this._manager.SetSortAttribute(Model, SortField.ReferencedItem);
        }


        private void Heading_TextChanged(object sender, PropertyChangedEventArgs e)
        {
            this._manager.SetTitle(Model, Heading.Text);
        }

        private void List_ColumnsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // For Add, Remove and Replace, old items are removed before new ones are inserted, so
            // a Replace frees its slot before the new view model is placed at NewStartingIndex.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // Remove deleted items
                    e.OldItems?.OfType<solroFen.Studio.Web.Entities.Column>().ToList().ForEach(c => RemoveColumn(c));

                    // Add new items
                    e.NewItems?.OfType<solroFen.Studio.Web.Entities.Column>().ToList().ForEach(c => this.AddColumn(c, e.NewStartingIndex));
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // Mirrors the model's move, keeping Columns index-aligned with Model.Columns.
                    this.Columns.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    ResetColumns();
                    break;
                default:
                    break;
            }

            // Only new columns can need more attributes. Removals and moves just rebuild the
            // preview from data already requested.
            if (e.NewItems != null)
            {
                UpdatePreviewDataRequirements();
            }

            // Runs for every action, including Move, so the preview cells follow the new column
            // order.
            BuildPreview();
        }

        private void ResetColumns()
        {
            // Rebuilds from scratch in model order. Each column is appended because no index is
            // given.
            Columns.Clear();

            foreach (solroFen.Studio.Web.Entities.Column column in Model.Columns)
            {
                this.AddColumn(column);
            }
        }

        private void AddColumn(solroFen.Studio.Web.Entities.Column column, int? index = null)
        {
            ColumnViewModel columnViewModel = Editor.CreateViewModel<ColumnViewModel>(column, this);
            // Attribute and ColorAttribute both affect which attributes are requested and how
            // cells are filled, so both go to the same handler.
            System.ComponentModel.PropertyChangedEventManager.AddHandler(column, this.Column_AttributeChanged, nameof(Column.Attribute));
            System.ComponentModel.PropertyChangedEventManager.AddHandler(column, this.Column_AttributeChanged, nameof(Column.ColorAttribute));
            // Without an index the view model is appended, which ResetColumns relies on to keep
            // model order.
            Columns.Insert(index ?? Columns.Count, columnViewModel);
        }

        private void RemoveColumn(solroFen.Studio.Web.Entities.Column column)
        {
            // Columns are matched by model reference. An unknown column is ignored.
            ColumnViewModel? removedColumn = Columns.FirstOrDefault(c => c.Model == column);

            if (removedColumn != null)
            {
                Columns.Remove(removedColumn);
            }
        }

        private void Column_AttributeChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePreviewDataRequirements();
            BuildPreview();
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Base handling runs first, then the list-specific properties are resynced.
            base.Model_PropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(Model.Title):
                    Heading.Text = Model.Title ?? string.Empty;
                    break;
                case nameof(Model.Binding):
                    BuildProperties();
                    break;
                case nameof(Model.FilterFile):
                    RaisePropertyChanged(nameof(FilterFile));
                    break;
                case nameof(Model.SortField):
                    // A different sort field can need an attribute that has not been fetched yet,
                    // so requirements are updated before rebuilding.
                    SortField.ReferencedItem = Model.SortField;
                    UpdatePreviewDataRequirements();
                    BuildPreview();
                    break;
                case nameof(Model.SortDirection):
                    // Direction does not change which attributes are needed, so only the preview
                    // is rebuilt.
                    SortDirection.SelectedItem = SortDirection.Items.FirstOrDefault(ct => ct.Value == Model.SortDirection);
                    BuildPreview();
                    break;
                case nameof(Model.Mode):
                    Mode.SelectedItem = Mode.Items.FirstOrDefault(t => t.Value == Model.Mode);
                    RaisePropertyChanged(nameof(IsEdgeSource));
                    // After a mode switch, each column rebuilds its property definitions.
                    Columns.ToList().ForEach(c => c.BuildProperties());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With no bound class there is nothing to fetch, so no request is sent.
        /// </summary>
        internal void UpdatePreviewDataRequirements()
        {
            if (Binding.ReferencedItem == null)
            {
                return;
            }

            // preview works only when class is given
            IEnumerable<string> requiredAttributes = Columns.Select(c => c.Model.Attribute?.ToString() ?? string.Empty).Except([string.Empty]);

            // preview results must be ordered by a certain attribute
            // add the sort attribute if available
            if (SortField.ReferencedItem != null)
            {
                // The sort key is the attribute's Name, the same key SortPreviewEntities reads
                // from each row.
                requiredAttributes = requiredAttributes.Concat([SortField.ReferencedItem.Name]);
            }

            // add color attributes if available
            if (Columns.Any(c => c.Model.ColorAttribute != null))
            {
                // Only columns with both an attribute and a color attribute contribute. Null keys
                // are dropped by OfType and empty ones by Except. For example, columns A and B
                // plus sort field S, with a color on A mapped to K, send A, B, S, K.
                IEnumerable<string> colorList = Columns
                    .Where(c => c.Model.Attribute != null && c.Model.ColorAttribute != null)
                    .Select(c => this._converter.ConvertColorAttribute(c.Model.Attribute, c.Model.ColorAttribute))
                    .Except([string.Empty]).OfType<string>();

                requiredAttributes = [.. requiredAttributes, .. colorList];
            }

            // update the preview with the updated attribute information
            this._previewEntityProvider.UpdateAttributeRequirementsAsync(Binding.ReferencedItem.Name, [.. requiredAttributes]).FireAndForget();
        }

        private void BuildPreview()
        {
            // Cleared first, so an unbound list shows an empty preview.
            PreviewItems.Clear();
            if (Binding.ReferencedItem == null)
            {
                return;
            }

            // take at most 5 preview entities for the bound class
            IEnumerable<solroFen.Studio.Core.Entities.External.ExternalEntity> previewEntities = this._previewEntityProvider.GetPreviewEntities(Binding.ReferencedItem.Name, 5);

            // apply sorting if enabled
            if (SortField.ReferencedItem != null)
            {
                // Sorting happens locally on the fetched entities. OrderBy is deferred and runs
                // when the loop below enumerates.
                previewEntities = SortPreviewEntities(previewEntities);
            }

            // build preview items
            foreach (solroFen.Studio.Core.Entities.External.ExternalEntity row in previewEntities)
            {
                foreach (ColumnViewModel column in Columns)
                {
                    // The column key is the attribute's string form, the same form sent in
                    // UpdatePreviewDataRequirements.
                    string? columnKey = column.Model.Attribute?.ToString();
                    // "-" stands for a column without an attribute, a row missing the key, or a
                    // null value.
                    string columnValue = "-";
                    if (columnKey != null && row.Attributes.TryGetValue(columnKey, out object? value))
                    {
                        // Check if the column attribute is a datetime and apply proper date format
                        if (column.Model.Attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == solroFen.Studio.Core.Entities.External.ExternalAttributeType.Datetime && value is DateTime date)
                        {
                            // Dates use the short date pattern of the solution's default language,
                            // or the current UI culture if there is none. For example, en-US gives
                            // M/d/yyyy, and the time part is not shown.
                            solroFen.Studio.Core.Entities.Localization.Language? language = Model.Solution.Languages.FirstOrDefault(l => l.IsDefault);
                            // With useUserOverride false, the culture's standard formats are used
                            // rather than the local user's customized settings.
                            System.Globalization.CultureInfo culture = language == null ? System.Globalization.CultureInfo.CurrentUICulture : new System.Globalization.CultureInfo(language.Locale, false);
                            columnValue = date.ToString(culture.DateTimeFormat.ShortDatePattern);
                        }
                        else
                        {
                            // Non-date values use their own ToString, and null becomes "-".
                            columnValue = value?.ToString() ?? "-";
                        }
                    }

                    // normal items have no colors
                    string columnColor = "-";

                    // check for "emphasized" state of this label
                    if (column.Model.ColorAttribute != null)
                    {
                        // get adjusted attribute name (i.e. name supplied bei ColorAttributeConverter is then contained in the data results sent to the client)
                        string? colorKey = this._converter.ConvertColorAttribute(column.Model.Attribute, column.Model.ColorAttribute);

                        // The color is read under the converted key. A missing key or null value
                        // leaves the "-" placeholder.
                        if (colorKey != null && row.Attributes.TryGetValue(colorKey, out object? color))
                        {
                            columnColor = color?.ToString() ?? "-";
                        }
                    }

                    // One cell is added per column per row, giving the row-major layout of
                    // PreviewItems.
                    PreviewItems.Add(new ListItemViewModel(columnValue, columnColor));
                }
            }
        }

        /// <summary>
        /// Sorts ascending unless Descending is explicitly selected, so a missing selection also
        /// sorts ascending. Keys are compared with the default comparer, and rows without the
        /// attribute have a null key, which sorts first in ascending order.
        /// </summary>
        private IEnumerable<Core.Entities.External.ExternalEntity> SortPreviewEntities(IEnumerable<Core.Entities.External.ExternalEntity> externalEntities)
        {
            // no entities available, nothing to do
            if (!externalEntities.Any())
            {
                // An empty sequence is returned unchanged.
                return externalEntities;
            }

            // no sort attribute given, nothing to do
            if (SortField.ReferencedItem == null)
            {
                return externalEntities;
            }

            // order by ascending
            if (SortDirection.SelectedItem?.Value != solroFen.Studio.Web.Entities.SortDirection.Descending)
            {
                // Entities loaded before the sort attribute was requested lack it; they sort as
                // null until the refreshed preview arrives.
                return externalEntities.OrderBy(r => r.Attributes.GetValueOrDefault(SortField.ReferencedItem.Name));
            }

            // order by descending
            return externalEntities.OrderByDescending(r => r.Attributes.GetValueOrDefault(SortField.ReferencedItem.Name));
        }

        /// <summary>
        /// Messages for other classes are ignored, so refreshed data for other lists does not
        /// rebuild this preview.
        /// </summary>
        private void PreviewUpdated(solroFen.Studio.Core.Contract.Internal.Messages.PreviewUpdatedMessage message)
        {
            if (message.ClassName == Binding.ReferencedItem?.Name)
            {
                BuildPreview();
            }
        }
    }
}
