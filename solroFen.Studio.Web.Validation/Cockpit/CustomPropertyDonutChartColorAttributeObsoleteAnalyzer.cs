/*
 * Flags donut charts with a string "colorAttribute" custom property and converts it into the
 * chart's ColorAttribute. The fix reads the stored string as the chart's attribute path text, then
 * one extra character, then a complex attribute. The converter resolves that complex attribute
 * against the reference class of the last element in the path. When a precondition fails, the user
 * sees a not-convertible message and nothing changes.
 */
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyDonutChartColorAttributeObsoleteAnalyzer (AttributeStringConverter converter, IDialogPresenter dialogPresenter) : Analyzer<DonutChart>
{
    private readonly AttributeStringConverter _converter = converter;
    private readonly IDialogPresenter _dialogPresenter = dialogPresenter;

    public override string Id => "SCP0024";

    public override Severity Severity => Severity.Information;

    public override string PropertyName => "colorAttribute";

    protected override async Task<ValidationResult> EvaluateAsync(DonutChart target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (customProperty.Value is not string)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(Id)
        {
            Message = string.Format(
                Translations.CustomPropertyCanBeRemoved,
                target.Name,
                PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<DonutChart> Fix => target =>
    {
        var customProperty = target.CustomProperties
            .FirstOrDefault(cp => cp.Name == PropertyName);

        // Conversion needs a string value and a non-empty attribute path on the chart.
        if (customProperty is not { Value: string property } || target.Attribute is null ||
            target.Attribute.Attributes.Length == 0)
        {
            _dialogPresenter.ShowContentDialog(Translations.CustomPropertyColorAttributeNotConvertableMessage);
            return;
        }

        var lastEntity = target.Attribute.Attributes[^1];

        // The remaining text is resolved relative to the class that the last path element refers
        // to, so a path ending in an element without a reference class cannot be converted.
        if (lastEntity.ReferenceClass is not { } referenceClass)
        {
            _dialogPresenter.ShowContentDialog(Translations.CustomPropertyColorAttributeNotConvertableMessage);
            return;
        }

        // Only the length of the prefix is used, and its text is not compared; e.g. a path
        // rendering as 5 characters gives 6, so the value needs at least 7 characters and
        // conversion starts at index 6.
        var attributeStringLength = target.Attribute.ToString()!.Length + 1;

        if (property.Length <= attributeStringLength)
        {
            _dialogPresenter.ShowContentDialog(Translations.CustomPropertyColorAttributeNotConvertableMessage);
            return;
        }

        var complexAttributeString = property[attributeStringLength..];

        var complexAttribute = _converter.ConvertComplexAttributeString(referenceClass, complexAttributeString);

        // A failed conversion returns without a dialog and keeps the custom property.
        if (complexAttribute is null)
        {
            return;
        }

        target.ColorAttribute = complexAttribute;
        target.CustomProperties.Remove(customProperty);
    };
}
