/*
 * Flags a field or column whose "useDisplayColor" custom property holds a bool, and offers a Fix
 * that simply removes that property. Unlike the other conversions, no value is carried over: the
 * bool is read only to confirm its type. EvaluateAsync and Fix both find the property through the
 * same PropertyName.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Analyzer to find ReferencePickerSource-entities with obsolete "useDisplayColor" custom properties that are equivalent to existing ones.
///     Example: obsolete "useDisplayColor"-custom-property against the entity's display color.
/// </summary>
internal class CustomPropertyReferencePickerSourceUseDisplayColorObsoleteAnalyzer : Analyzer<IReferencePickerSource>
{
    private readonly IListManager _listManager;
    private readonly IFormManager _formManager;
    /// <summary>
    /// Performs the only change that Fix makes.
    /// </summary>
    private readonly ICustomPropertyManager _customPropertyManager;
    public CustomPropertyReferencePickerSourceUseDisplayColorObsoleteAnalyzer(IListManager listManager, IFormManager formManager, ICustomPropertyManager customPropertyManager)
    {
        _listManager = listManager;
        _formManager = formManager;
        _customPropertyManager = customPropertyManager;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0040";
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
            return "useDisplayColor";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        // Only the first property with this exact, case-sensitive name is checked, and later
        // duplicates are ignored.
        var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (obsoleteCustomProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // A value of any other type, such as the string "true", gives a valid result, so only a
        // real bool is reported.
        if (obsoleteCustomProperty.Value is not bool customPropertyValue)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(propertyName: "")
        {
            Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<IReferencePickerSource>? Fix
    { 
        get
        {
            return target =>
            {
                // Fix repeats the lookup and the bool check because it receives only the target;
                // if either fails, nothing is removed.
                var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                if (obsoleteCustomProperty == null)
                {
                    return;
                }

                if (obsoleteCustomProperty.Value is not bool customPropertyValue)
                {
                    return;
                }

                // The property is removed only for a Field or a Column, and no undo group is
                // opened around the removal. Any other IReferencePickerSource is left unchanged.
                if (target is Field @field)
                {
                    _customPropertyManager.RemoveCustomProperty(@field, obsoleteCustomProperty);
                    return;
                }

                if (target is Column column)
                {
                    _customPropertyManager.RemoveCustomProperty(column, obsoleteCustomProperty);
                }
            };
        }
    }
}
