/*
 * Reports an error when a capability's outgoing flow reaches anything other than menus. The
 * workflow locator finds the capability's successors through a cache built from the entities of
 * the validation context. The first non-menu successor, with its runtime type turned into readable
 * text by the converter, is named in the message together with the localized capability category
 * and the capability's parent.
 */
using System.Linq;
using System.Threading.Tasks;

using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CapabilitiesMustPointToMenusRule : ValidationRule<Capability>
{
    private readonly IWorkflowItemLocator _locator;
    private readonly ITypeToNaturalLanguageConverter _converter;

    public CapabilitiesMustPointToMenusRule(IWorkflowItemLocator locator,
        ITypeToNaturalLanguageConverter converter)
    {
        _locator = locator;
        _converter = converter;
    }

    public override string Id => "MWF0008";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "OutgoingControlItem";

    /// <summary>
    /// A fresh EntityCache over context.Entities is built for each evaluation. A capability with no
    /// successors passes, because All is true on an empty sequence.
    /// </summary>
    protected override async Task<ValidationResult> EvaluateAsync(Capability target, ValidationContext context)
    {
        // ## Act

        var successors = await _locator.FindSuccessorsAsync(target, new LocateOptions
        {
            Cache = new EntityCache(context.Entities)
        });

        // ## Assert

        if (successors.All(s => s is Menu))
        {
            return ValidationResult.ValidResult;
        }

        var firstWrongcategory = successors.FirstOrDefault(s => s is not Menu);

        // This is reached only when the first element that is not a Menu is itself null, so a null
        // successor does not raise an issue.
        if (firstWrongcategory is null)
        {
            return ValidationResult.ValidResult;
        }

        var category = FormatCategory(target);
        // The successor's runtime type, not its declared type, is what gets turned into readable
        // text.
        var actualType = _converter.Convert(firstWrongcategory.GetType());

        return new ValidationResult
        {
            Message = string.Format(Translations.CategoryButtonsMustPointToMenusMessage, category, target.Parent, firstWrongcategory, actualType),
            PropertyMessage = string.Format(Translations.CategoryButtonsMustPointToMenusMessage, category, target.Parent, firstWrongcategory, actualType)
        };
    }

    /// <summary>
    /// Maps the four known capability names to localized resource strings and falls back to the raw
    /// name for any other. For example, a capability named Scan shows the Scan resource text, while
    /// one named Other is shown as Other.
    /// </summary>
    private string FormatCategory(Capability target)
    {
        return target.Name switch
        {
            "Scan" => Translations.ResourceManager.GetString("Scan"),
            "Search" => Translations.ResourceManager.GetString("Search"),
            "List" => Translations.ResourceManager.GetString("List"),
            "Create" => Translations.ResourceManager.GetString("Create"),
            _ => target.Name
        };
    }
}
