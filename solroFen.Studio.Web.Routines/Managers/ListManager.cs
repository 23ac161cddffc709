/*
 * Edits lists and their columns in a workflow. Plain properties go through the shared item
 * modifier, and whole items are created and deleted through the creator and remover, while class
 * binding, column sets, column attributes and column order are changed here directly. Each direct
 * change pushes an UndoUnit whose action calls back into this class with the captured prior state,
 * and those callbacks push their own inverse units in turn. Default-language translations for
 * columns are built by CreateTranslation and added or removed together with the columns and
 * attributes they label.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers;

internal class ListManager : IListManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IWorkflowItemRemover _remover;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly ITranslationManager _translationManager;
    private readonly IAttributeLocator _attributeLocator;
    private readonly IWorkflowLogger _logger;

    public ListManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover, INamingScopeManager namingScopeManager, ITranslationManager translationManager, IAttributeLocator attributeLocator, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
        _translationManager = translationManager;
        _attributeLocator = attributeLocator;
        _logger = logger;
    }

    /// <summary>
    /// The list starts with one column named through the naming scope from the base "Column"; this
    /// column gets no attribute, no translation and no undo unit of its own.
    /// </summary>
    public List CreateList(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        var result = _creator.CreateRootItem<List>(workflow, position, "List");

        var column = new Column(result);
        result.Columns.Add(column);
        column.Name = _namingScopeManager.ApplyNamingScope(column, "Column");

        return result;
    }

    /// <summary>
    /// Like the other one-line setters, this hands the change to the modifier by property name, and
    /// this class adds no undo unit or log entry for it.
    /// </summary>
    public void SetTitle(List list, String value)
    {
        _modifier.SetValue(list, "Title", value);
    }

    /// <summary>
    /// Rebinding maps SortField and each column's Attribute and ColorAttribute to their equivalents
    /// in the new class through the attribute locator. Undo calls SetClass again with the old
    /// binding, so attributes are located again against that class rather than restored from saved
    /// values.
    /// </summary>
    public void SetClass(List list, DomainClass binding)
    {
        var oldBinding = list.Binding;
        if (oldBinding == binding) { return; }

        list.Binding = binding;

        list.SortField = _attributeLocator.LocateEquivalentAttribute(list.SortField, binding);
        list.Columns.ToList().ForEach(c => c.Attribute = _attributeLocator.LocateEquivalentAttribute(c.Attribute, binding));
        list.Columns.ToList().ForEach(c => c.ColorAttribute = _attributeLocator.LocateEquivalentAttribute(c.ColorAttribute, binding));

        list.Workflow.UndoManager.Add(new UndoUnit
        (
            Translations.SetClass,
            () =>
            {
                SetClass(list, oldBinding);
            }
        ));

        _logger.Log(list, $"Set binding of list '{list}' from '{oldBinding}' to '{binding}'.");
    }

    public void SetMode(List list, ListMode mode)
    {
        _modifier.SetValue(list, "Mode", mode);
    }

    public void SetSortDirection(List list, SortDirection sortDirection)
    {
        _modifier.SetValue(list, "SortDirection", sortDirection);
    }

    public void SetSortAttribute(List list, DomainAttribute attribute)
    {
        _modifier.SetValue(list, "SortField", attribute);
    }

    public void SetFilterFile(List list, String value)
    {
        _modifier.SetValue(list, "FilterFile", value);
    }

    public void DeleteList(List list)
    {
        _remover.Remove(list);
    }
    public IEnumerable<Column> CreateColumns(List list, IEnumerable<ComplexAttribute> attributes)
    {
        // Empty input ends here, with no undo unit and no log entry.
        if (!attributes.Any()) { return Array.Empty<Column>(); }

        var columns = new List<Column>();
        var translations = new List<Translation>();

        foreach (var attribute in attributes)
        {
            var column = new Column(list);

            column.Attribute = attribute;
            // A null attribute yields the base name "Column"; any other attribute supplies its own
            // text, which the naming scope turns into the column name.
            var name = attribute == null ? "Column" : attribute.ToString();
            column.Name = _namingScopeManager.ApplyNamingScope(column, name);

            // With no attribute passed, CreateTranslation reads the column's Attribute set just
            // above; null means there is no default language or no usable print name.
            var translation = CreateTranslation(column);

            columns.Add(column);
            if (translation != null)
            {
                translations.Add(translation);
            }
        }

        // Columns join the list only after all are built, in input order and after any existing
        // ones.
        columns.ForEach(c => list.Columns.Add(c));

        // The undo unit captures these same columns and translations lists, so undo removes
        // exactly these objects; the caller gets a separate array copy.
        list.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumns, () =>
        {
            RemoveColumns(list, columns, translations);
        }));

        _logger.Log(list, $"Created {columns.Count} new column(s) for list '{list}'.");

        return columns.ToArray();
    }

    /// <summary>
    /// Reached only from the undo unit pushed by RemoveColumns. It re-adds the columns at the end
    /// of list.Columns, not at their former positions, registers each translation again and pushes
    /// the matching removal.
    /// </summary>
    private void AddColumns(List list, List<Column> columns, List<Translation> translations)
    {
        columns.ForEach(c => list.Columns.Add(c));
        translations.ForEach(t => _translationManager.AddTranslation(t.Language, t));

        list.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumns, () =>
        {
            RemoveColumns(list, columns, translations);
        }));

        _logger.Log(list, $"Added {columns.Count} column(s) to list '{list}'.");
    }

    /// <summary>
    /// Mirror of AddColumns, so undo and redo can alternate between the two.
    /// </summary>
    private void RemoveColumns(List list, List<Column> columns, List<Translation> translations)
    {
        columns.ForEach(c => list.Columns.Remove(c));
        translations.ForEach(t => _translationManager.RemoveTranslation(t.Language, t));

        list.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateColumns, () =>
        {
            AddColumns(list, columns, translations);
        }));

        _logger.Log(list, $"Removed {columns.Count} columns from list '{list}'.");
    }

    public void RenameColumn(Column column, String text)
    {
        _modifier.Rename(column, text);
    }

    /// <summary>
    /// Setting a null attribute passes a null name, so the column keeps its current name. This
    /// public path passes no translation to remove.
    /// </summary>
    public void SetAttribute(Column column, ComplexAttribute attribute)
    {
        if (column.Attribute == attribute) { return; }

        var translationToAdd = CreateTranslation(column, attribute);
        var name = attribute == null ? null : _namingScopeManager.ApplyNamingScope(column, attribute.ToString());
        SetAttribute(column, attribute, name, translationToAdd, null);
    }

    /// <summary>
    /// The column's attribute and name are captured before the change so the undo unit can restore
    /// both. Undo swaps the two translation arguments: after setting A to B with translation tB
    /// added, undo runs with tB to remove and nothing to add, and redoing that undo adds tB again.
    /// </summary>
    private void SetAttribute(Column column, ComplexAttribute attribute, String? name, Translation? translationToAdd, Translation? translationToRemove)
    {
        var currentAttribute = column.Attribute;
        var currentName = column.Name;

        column.Attribute = attribute;
        if (name != null)
        {
            column.Name = name;
        }

        if (translationToAdd != null)
        {
            _translationManager.AddTranslation(translationToAdd.Language, translationToAdd);
        }
        if (translationToRemove != null)
        {
            _translationManager.RemoveTranslation(translationToRemove.Language, translationToRemove);
        }

        column.Workflow.UndoManager.Add(new UndoUnit(Translations.SetAttribute, () =>
        {
            SetAttribute(column, currentAttribute, currentName, translationToRemove, translationToAdd);
        }));

        if (attribute == null)
        {
            _logger.Log(column, $"Reset attribute for column '{column}' of list '{column.List}'.");
        }
        else
        {
            _logger.Log(column, $"Set attribute for column '{currentName}' of list '{column.List}' from '{currentAttribute}' to '{attribute}'.");
        }
    }

    public void SetColorAttribute(Column column, ComplexAttribute attribute)
    {
        if (column.ColorAttribute == attribute) { return; }

        SetColorAttributeInternal(column, attribute);
    }

    private void SetColorAttributeInternal(Column column, ComplexAttribute attribute)
    {
        var currentAttribute = column.ColorAttribute;
        var currentName = column.Name;

        column.ColorAttribute = attribute;

        // Undo calls the internal method directly, skipping the equality check in
        // SetColorAttribute; the column name is read only for the log message.
        column.Workflow.UndoManager.Add(new UndoUnit(Translations.SetColorAttribute, () =>
        {
            SetColorAttributeInternal(column, currentAttribute);
        }));

        if (attribute == null)
        {
            _logger.Log(column, $"Reset attribute for column '{column}' of list '{column.List}'.");
        }
        else
        {
            _logger.Log(column, $"Set attribute for column '{currentName}' of list '{column.List}' from '{currentAttribute}' to '{attribute}'.");
        }
    }

    public void SetIsSearchable(Column column, Boolean isSearchable)
    {
        _modifier.SetValue(column, "IsSearchable", isSearchable);
    }

    /// <summary>
    /// All three must hold for a translation: a language flagged IsDefault, a non-empty Attributes
    /// chain, and a non-blank print name on its first element. The key is the attribute's text and
    /// the value is that print name; a null attribute argument falls back to the column's current
    /// Attribute.
    /// </summary>
    private Translation? CreateTranslation(Column column, ComplexAttribute? attribute = null)
    {
        if (attribute == null)
        {
            attribute = column.Attribute;
        }

        var language = column.Solution.Languages.FirstOrDefault(l => l.IsDefault);
        var validAttribute = attribute != null && attribute.Attributes.Length > 0;
        // This reads Attributes[0] only after validAttribute confirms a non-empty chain, relying on
        // short-circuit ordering.
        var externalAttributePrintNameExists = validAttribute && !String.IsNullOrWhiteSpace(attribute?.Attributes[0].ExternalAttributePrintName);
        if (language != null && validAttribute && externalAttributePrintNameExists)
        {
            var name = attribute?.ToString() ?? String.Empty;
            var value = attribute?.Attributes[0].ExternalAttributePrintName;
            return _translationManager.CreateTranslation(language, name, value);
        }

        return null;
    }

    /// <summary>
    /// Equal or out-of-range indices are ignored without an undo unit. Undo moves back with swapped
    /// indices: with three columns, moving 0 to 2 puts the first column last, and Move(2, 0)
    /// returns it to the front.
    /// </summary>
    public void MoveColumn(List list, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex) { return; }
        if (oldIndex < 0 || oldIndex >= list.Columns.Count) { return; }
        if (newIndex < 0 || newIndex >= list.Columns.Count) { return; }

        var column = list.Columns[oldIndex];
        list.Columns.Move(oldIndex, newIndex);

        list.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveColumn, () =>
        {
            MoveColumn(list, newIndex, oldIndex);
        }));

        _logger.Log(list, $"Moved column '{column}' in list '{list}' from position {oldIndex} to position {newIndex}.");
    }

    public void DeleteColumn(Column column)
    {
        _remover.Remove(column);
    }
}
