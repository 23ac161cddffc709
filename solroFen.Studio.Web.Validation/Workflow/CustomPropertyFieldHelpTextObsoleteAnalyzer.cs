/*
 * Flags a field whose custom properties include one named "helpText" that holds a string, and
 * offers a Fix that moves that string into the field's own help text. EvaluateAsync and Fix each
 * look the property up by the same PropertyName, so changing that value changes both the check and
 * the conversion. The Fix makes two edits inside one undo group: it sets the help text through the
 * form manager and then removes the custom property.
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
///     Analyzer to find fields with obsolete custom properties that are equivalent to existing ones.
///     Example: obsolete "helpText"-custom-property against the field's helpText.
/// </summary>
internal class CustomPropertyFieldHelpTextObsoleteAnalyzer : Analyzer<Field>
{
    /// <summary>
    /// Read only by Fix, which writes the converted help text through it.
    /// </summary>
    private readonly IFormManager _manager;
    private readonly ICustomPropertyManager _customPropertyManager;
    public CustomPropertyFieldHelpTextObsoleteAnalyzer(IFormManager manager, ICustomPropertyManager customPropertyManager)
    {
        _manager = manager;
        _customPropertyManager = customPropertyManager;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0039";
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
            return "helpText";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        // The name match is exact and case-sensitive, and only the first match is used, so a
        // second "helpText" entry is ignored here and Fix leaves it in place.
        var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (obsoleteCustomProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // A null or non-string value, such as a number, gives a valid result, so only string
        // values are reported.
        if (obsoleteCustomProperty.Value is not string customPropertyValue)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(propertyName: "")
        {
            Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<Field>? Fix
    { 
        get
        {
            return target =>
            {
                // Fix receives only the target and not the evaluation result, so it repeats the
                // lookup and the string check; if either fails, nothing changes.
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
                // The help text is set before the property is removed, and both calls sit between
                // StartGroup and FinishGroup, so the conversion forms a single undo group labelled
                // with the property name.
                workflow.UndoManager.StartGroup();
                _manager.SetHelpText(target, customPropertyValue);
                _customPropertyManager.RemoveCustomProperty(target, obsoleteCustomProperty);
                workflow.UndoManager.FinishGroup(string.Format(Properties.Translations.ConvertProperty, PropertyName));
            };
        }
    }
}
