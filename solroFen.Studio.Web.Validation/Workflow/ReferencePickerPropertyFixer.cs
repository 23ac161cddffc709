/*
 * Moves a reference-picker source's serialized catalogColumns and searchableColumns custom
 * properties onto the picker list that follows it in the workflow. FixAsync finds or builds the
 * picker inside one undo group. ProcessProperty then runs AddColumns for the catalog columns and,
 * only if that succeeded, AddSearchable for the searchable flags. Each property is removed from
 * the source once it is applied, and any failure reverts the whole group.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class ReferencePickerPropertyFixer(
    IDialogPresenter dialogPresenter,
    IListManager listManager,
    ICustomPropertyManager customPropertyManager,
    AttributeStringConverter converter,
    IViewLocator locator, PickerBuilder builder)
{
    readonly IDialogPresenter _dialogPresenter = dialogPresenter;
    readonly IListManager _listManager = listManager;
    readonly ICustomPropertyManager _customPropertyManager = customPropertyManager;
    readonly AttributeStringConverter _converter = converter;
    readonly IViewLocator _locator = locator;
    readonly PickerBuilder _builder = builder;

    const string _catalogColumns = "catalogColumns";
    const string _searchableColumns = "searchableColumns";

    internal async Task FixAsync(IReferencePickerSource source)
    {
        if (source is not WebWorkflowItem sourceItem)
            return;

        if (sourceItem.Root == null)
            return;

        if (source.Attribute == null)
            return;

        if (source.Attribute.Attributes.Length < 2)
            return;

        var catalogColumnsProperty = sourceItem.CustomProperties.FirstOrDefault(cp => cp.Name == _catalogColumns);
        var searchableColumnsProperty = sourceItem.CustomProperties.FirstOrDefault(cp => cp.Name == _searchableColumns);

        // Both properties will be deleted, so the user must confirm first; declining returns
        // before any undo group is opened.
        if (catalogColumnsProperty != null && searchableColumnsProperty != null)
            if (_dialogPresenter.ShowContentDialog(Translations.MultipleCustomPropertiesDeletionWarning, secondaryText: Translations.Cancel) != ContentDialogResult.Primary)
                return;

        sourceItem.Workflow.UndoManager.StartGroup();

        // The referenced class of the second-to-last attribute becomes the picker's binding, which
        // is why paths shorter than two steps were rejected.
        var binding = source.Attribute.Attributes[^2].ReferenceClass;
        var follower = await _locator.FindSubsequentWorkflowItemAsync(sourceItem);
        List picker;

        // Without a follower, a new picker is built only when catalogColumns can supply its
        // columns.
        if (follower == null && catalogColumnsProperty == null)
        {
            _dialogPresenter.ShowContentDialog(Translations.CouldNotConvertToReferencePickerWithoutCatalogColumns);
            sourceItem.Workflow.UndoManager.CancelGroup();
            return;
        }
        else if (follower == null)
        {
            picker = _builder.SetupPicker(sourceItem, sourceItem.Root, binding);
        }
        else if (follower is List list && list.Mode == ListMode.Picker && list.Binding == binding)
        {
            picker = list;
        }
        else
        {
            _dialogPresenter.ShowContentDialog(Translations.CouldNotConvertToReferencePicker);
            sourceItem.Workflow.UndoManager.CancelGroup();
            return;
        }

        try
        {
            var success = true;

            if (catalogColumnsProperty?.Value is string serializedCatalogColumns)
            {
                success &= ProcessProperty(catalogColumnsProperty, sourceItem, () => AddColumns(picker, binding, serializedCatalogColumns));
            }

            // Searchable flags are set on columns that already exist, so they are applied only
            // after the catalog columns were added successfully.
            if (success && searchableColumnsProperty?.Value is string serializedSearchableColumns)
            {
                success &= ProcessProperty(searchableColumnsProperty, sourceItem, () => AddSearchable(picker, serializedSearchableColumns));
            }

            if (!success)
            {
                _dialogPresenter.ShowContentDialog(string.Format(Translations.ErrorWhileConvertingToReferencePicker));
                sourceItem.Workflow.UndoManager.CancelGroup();
                return;
            }

            sourceItem.Workflow.UndoManager.FinishGroup(Translations.CreateItem);
        }
        catch (Exception ex)
        {
            // Unlike the other failure paths, this one shows the full exception text.
            _dialogPresenter.ShowContentDialog(string.Format(Translations.ExceptionWhileConvertingToReferencePicker, ex.ToString()));
            sourceItem.Workflow.UndoManager.CancelGroup();
        }
    }

    /// <summary>
    /// Runs addAction. On failure it finishes the open group and undoes it, clearing redo, so
    /// partial changes such as new columns or flags are reverted. On success the applied custom
    /// property is removed from the source.
    /// </summary>
    private bool ProcessProperty(CustomProperty customProperty, WebWorkflowItem sourceItem, Func<bool> addAction)
    {
        if (!addAction())
        {
            if (sourceItem.Workflow.UndoManager.FinishGroup(Translations.CreateItem))
            {
                sourceItem.Workflow.UndoManager.Undo();
                sourceItem.Workflow.UndoManager.ClearRedoStack();
            }
            return false;
        }
        _customPropertyManager.RemoveCustomProperty(sourceItem, customProperty);
        return true;
    }

    /// <summary>
    /// Marks existing picker columns as searchable by matching each entry's attribute string
    /// against the column attribute's ToString. Entries without an attribute are skipped. An
    /// attribute with no matching column returns false, even though earlier entries may already
    /// have been flagged.
    /// </summary>
    private bool AddSearchable(List picker, string serializedSearchableColumns)
    {
        foreach (var o in JArray.Parse(serializedSearchableColumns))
        {
            var columnAttribute = (o["attribute"])?.ToString();
            if (columnAttribute != null)
            {
                var existingColumn = picker.Columns.FirstOrDefault(c => (c.Attribute)?.ToString() == columnAttribute);
                if (existingColumn != null)
                {
                    _listManager.SetIsSearchable(existingColumn, true);
                }
                else
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Adds a column for each entry whose attribute string is not already a column, converting it
    /// without prompting. Columns are created in one call only after every conversion has
    /// succeeded, so a single failed conversion returns false with no column added. For example,
    /// entries Name and Code with an existing Name column create only Code.
    /// </summary>
    private bool AddColumns(List picker, DomainClass binding, string serializedCatalogColumns)
    {
        var data = JArray.Parse(serializedCatalogColumns);

        List<ComplexAttribute> attributes = [];

        foreach (var o in data)
        {
            var columnAttribute = (o["attribute"])?.ToString();
            if (columnAttribute != null &&
                !picker.Columns.Any(c => (c.Attribute)?.ToString() == columnAttribute))
            {
                var domainAttribute = _converter.ConvertComplexAttributeStringNonInteractive(binding, columnAttribute);
                if (domainAttribute == null)
                    return false;

                attributes.Add(domainAttribute);
            }
        }

        _listManager.CreateColumns(picker, attributes);
        return true;
    }
}
