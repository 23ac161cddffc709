/*
 * Flags a reference picker source, either a field or a column, that has a string "colorAttribute"
 * custom property. Its Fix turns that string into an attribute of the class that owns the target's
 * attribute path and sets it as the color attribute. To do this, Fix cuts the string at the
 * position after the last dot in the target attribute's text and converts the rest with
 * AttributeStringConverter. It then applies the result through the form manager for a Field or the
 * list manager for a Column. When the target cannot be converted, a content dialog tells the user
 * and nothing changes.
 */
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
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
///     Analyzer to find obsolete "colorAttribute"(srcAttribute before SUP-12601) custom properties that are equivalent to existing ones.
///     Example: obsolete "colorAttribute"-custom-property against the field's color attribute.
/// </summary>
internal class CustomPropertyReferencePickerSourceColorAttributeObsoleteAnalyzer : Analyzer<IReferencePickerSource>
{
    private readonly IListManager _listManager;
    private readonly IFormManager _formManager;
    private readonly ICustomPropertyManager _customPropertyManager;
    private readonly AttributeStringConverter _converter;
    /// <summary>
    /// Shows the not-convertible message when Fix stops because of a missing property, attribute
    /// path or owning class, or a value that is too short.
    /// </summary>
    private readonly IDialogPresenter _dialogPresenter;
    public CustomPropertyReferencePickerSourceColorAttributeObsoleteAnalyzer(
        IListManager listManager,
        IFormManager formManager,
        ICustomPropertyManager customPropertyManager,
        AttributeStringConverter converter,
        IDialogPresenter dialogPresenter)
    {
        _listManager = listManager;
        _formManager = formManager;
        _customPropertyManager = customPropertyManager;
        _converter = converter;
        _dialogPresenter = dialogPresenter;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0051";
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
            return "colorAttribute";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (obsoleteCustomProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Evaluation needs only a string value, and whether that value can really be converted is
        // checked only in Fix, so a reported issue can still end in the not-convertible dialog.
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

    public override Action<IReferencePickerSource>? Fix
    { 
        get
        {
            return target =>
            {
                var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                // A missing property, a non-string value, a missing attribute and an empty
                // attribute path all lead to the same dialog.
                if (obsoleteCustomProperty == null ||
                    obsoleteCustomProperty.Value is not string customPropertyValue ||
                    target.Attribute is null || target.Attribute.Attributes.Length == 0)
                {
                    _dialogPresenter.ShowContentDialog(Properties.Translations.CustomPropertyColorAttributeNotConvertableMessage);
                    return;
                }

                // The converter resolves the string against the class that owns the final
                // attribute in the target's path.
                var lastAttributeInPath = target.Attribute.Attributes.Last();
                var attributeClass = lastAttributeInPath.OwningClass;
                if (attributeClass is null)
                {
                    _dialogPresenter.ShowContentDialog(Properties.Translations.CustomPropertyColorAttributeNotConvertableMessage);
                    return;
                }

                // For example, if the attribute text is "a.b", LastIndexOf gives 1 and the index
                // is 2, so the value "x.color" becomes "color". With no dot the index is 0 and the
                // whole value is kept. A value no longer than the index, such as "x." here, cannot
                // be cut and shows the dialog.
                var classKeywordIndex = target.Attribute.ToString().LastIndexOf('.') + 1;
                if (customPropertyValue.Length <= classKeywordIndex)
                {
                    _dialogPresenter.ShowContentDialog(Properties.Translations.CustomPropertyColorAttributeNotConvertableMessage);
                    return;
                }
                var attributeString = customPropertyValue[classKeywordIndex..];
                var attribute = _converter.ConvertComplexAttributeString(attributeClass, attributeString);
                // A null conversion ends the Fix with no dialog and no change.
                if (attribute is null)
                {
                    return;
                }

                // Each branch sets the color attribute and removes the custom property inside one
                // undo group of the target's workflow. A target that is neither a Field nor a
                // Column is left unchanged.
                if (target is Field @field)
                {
                    @field.Workflow.UndoManager.StartGroup();
                    _formManager.SetColorAttribute(@field, attribute);
                    _customPropertyManager.RemoveCustomProperty(@field, obsoleteCustomProperty);
                    @field.Workflow.UndoManager.FinishGroup(string.Format(Properties.Translations.ConvertProperty, PropertyName));
                    return;
                }

                if (target is Column column)
                {
                    column.Workflow.UndoManager.StartGroup();
                    _listManager.SetColorAttribute(column, attribute);
                    _customPropertyManager.RemoveCustomProperty(column, obsoleteCustomProperty);
                    column.Workflow.UndoManager.FinishGroup(string.Format(Properties.Translations.ConvertProperty, PropertyName));
                }
            };
        }
    }
}
