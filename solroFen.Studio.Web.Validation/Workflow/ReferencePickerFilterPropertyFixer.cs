/*
 * Turns a reference-picker source's serialized "filter" custom property into settings on the
 * picker list that follows it in the workflow. FixAsync finds or builds that picker, parses the
 * JSON, and applies the filter file, sort direction and sort attribute through the list manager.
 * All changes, including building a new picker, go into one undo group. Each failure path either
 * cancels the group or finishes and undoes it, leaving the workflow as it was.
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

internal class ReferencePickerFilterPropertyFixer(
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

    internal async Task FixAsync(IReferencePickerSource source)
    {
        if (source is not WebWorkflowItem sourceItem)
            return;

        if (sourceItem.Root == null)
            return;

        if (source.Attribute == null)
            return;

        // The binding below is read from the second-to-last attribute, so paths shorter than two
        // steps are left alone.
        if (source.Attribute.Attributes.Length < 2)
            return;

        var filterProperty = sourceItem.CustomProperties.FirstOrDefault(cp => cp.Name == "filter");

        // The group is opened before a picker may be built, so SetupPicker's changes are undone
        // together with the property changes.
        sourceItem.Workflow.UndoManager.StartGroup();

        var binding = source.Attribute.Attributes[^2].ReferenceClass;

        var follower = await _locator.FindSubsequentWorkflowItemAsync(sourceItem);
        List picker;

        if (follower == null)
        {
            picker = _builder.SetupPicker(sourceItem, sourceItem.Root, binding);
        }
        else if (follower is List list && list.Mode == ListMode.Picker && list.Binding == binding)
        {
            picker = list;
        }
        else
        {
            // A follower that is not a picker list for the same class cannot be reused, so the
            // conversion stops with nothing changed.
            _dialogPresenter.ShowContentDialog(Translations.CouldNotConvertToReferencePicker);
            sourceItem.Workflow.UndoManager.CancelGroup();
            return;
        }

        try
        {
            var serializedFilter = filterProperty?.Value as string;
            if (serializedFilter != null)
            {
                var data = JObject.Parse(serializedFilter);

                var externalFileName = (data["file"])?.ToString();
                _listManager.SetFilterFile(picker, externalFileName);

                var sortDirection = (data["defaultFilterSortingDirection"])?.ToString();
                // Only the exact value eDescending sorts descending; a missing value or any other
                // value sorts ascending.
                if (sortDirection == "eDescending")
                    _listManager.SetSortDirection(picker, SortDirection.Descending);
                else
                    _listManager.SetSortDirection(picker, SortDirection.Ascending);

                var sortAttributeString = (data["defaultFilterSortingField"])?.ToString();

                if (!string.IsNullOrWhiteSpace(sortAttributeString))
                {
                    var sortAttribute = _converter.ConvertSimpleAttributeString(binding, sortAttributeString);
                    // A sort field that cannot be converted reverts everything done so far,
                    // including a newly built picker. The redo stack is cleared so the half-done
                    // conversion cannot be reapplied.
                    if (sortAttribute == null)
                    {
                        if (sourceItem.Workflow.UndoManager.FinishGroup(Translations.CreateItem))
                        {
                            sourceItem.Workflow.UndoManager.Undo();
                            sourceItem.Workflow.UndoManager.ClearRedoStack();
                        }
                        return;
                    }

                    _listManager.SetSortAttribute(picker, sortAttribute);
                    // The filter property is removed only here, when a sort field was given and
                    // converted; otherwise it stays on the item. It cannot be null at this point
                    // because serializedFilter was read from it.
                    _customPropertyManager.RemoveCustomProperty(sourceItem, filterProperty!);
                }
            }

            sourceItem.Workflow.UndoManager.FinishGroup(Translations.CreateItem);
        }
        catch (Exception ex)
        {
            _dialogPresenter.ShowContentDialog(Translations.ErrorWhileConvertingToReferencePicker, ex.Message);
            sourceItem.Workflow.UndoManager.CancelGroup();
        }
    }
}
