/*
 * Flags a list in SQL mode whose "defaultFilterFileName" custom property holds a string. Its Fix
 * stores that string as the list's filter file through the list manager and removes the custom
 * property, with both steps in one undo group. EvaluateAsync and Fix use the same PropertyName for
 * the lookup but apply different conditions, as the comments below describe.
 */
#nullable enable
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Analyzer to find lists with obsolete custom properties that are equivalent to existing ones.
///     Example: obsolete "defaultFilterFileName"-custom-property against the list's filterFile.
/// </summary>
internal class CustomPropertyListDefaultFilterFileNameObsoleteAnalyzer : Analyzer<List>
{
    private readonly IListManager _listManager;
    private readonly ICustomPropertyManager _customPropertyManager;
    public CustomPropertyListDefaultFilterFileNameObsoleteAnalyzer(IListManager listManager, ICustomPropertyManager customPropertyManager)
    {
        _listManager = listManager;
        _customPropertyManager = customPropertyManager;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0052";
        }
    }

    /// <inheritdoc />
    public override Severity Severity
    {
        get
        {
            return Severity.Warning;
        }
    }

    /// <inheritdoc />
    public override string PropertyName
    {
        get
        {
            return "defaultFilterFileName";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(List target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        // Only the first property with this exact, case-sensitive name is considered, and any
        // later duplicates are ignored.
        var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (obsoleteCustomProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // A non-string value and any mode other than ListMode.SQL both give a valid result, so a
        // string value on a list in another mode is not reported.
        if (obsoleteCustomProperty.Value is not string customPropertyValue ||
            target.Mode != ListMode.SQL)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(propertyName: "")
        {
            Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<List>? Fix
    { 
        get
        {
            return target =>
            {
                // Fix repeats the name lookup and the string test but not the SQL mode condition,
                // so it converts the value for a list in whatever mode it is called on.
                var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                if (obsoleteCustomProperty == null)
                {
                    return;
                }

                if (obsoleteCustomProperty.Value is not string customPropertyValue)
                {
                    return;
                }

                var workflow = target.Workflow;
                // SetFilterFile runs before RemoveCustomProperty, and both sit between StartGroup
                // and FinishGroup, so the pair is undone as one step labelled with the property
                // name.
                workflow.UndoManager.StartGroup();
                _listManager.SetFilterFile(target, customPropertyValue);
                _customPropertyManager.RemoveCustomProperty(target, obsoleteCustomProperty);
                workflow.UndoManager.FinishGroup(string.Format(Properties.Translations.ConvertProperty, PropertyName));
            };
        }
    }
}
