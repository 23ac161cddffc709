/*
 * Requires a capability's outgoing flow to lead only to menus. EvaluateAsync asks the injected
 * locator for the capability's successors, sharing the validation EntityCache. It accepts the
 * capability when every successor is a Menu. Otherwise it reports an error that names the first
 * successor and that successor's type, as rendered by the natural-language converter.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CapabilitiesMustPointToMenusAnalyzer : Analyzer<Capability>
{
    private readonly IWorkflowItemLocator _locator;
    private readonly ITypeToNaturalLanguageConverter _converter;

    /// <summary>
    /// Both collaborators are supplied from outside; the locator finds successors and the converter
    /// turns a runtime type into readable text for the message.
    /// </summary>
    public CapabilitiesMustPointToMenusAnalyzer(
        IWorkflowItemLocator locator,
        ITypeToNaturalLanguageConverter converter)
    {
        _locator = locator;
        _converter = converter;
    }

    public override string Id => "MWF0008";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(Capability.OutgoingControlItem);

    protected override async Task<ValidationResult> EvaluateAsync(Capability target, EntityCache context)
    {
        var items = await _locator.FindSuccessorsAsync(target,
            new LocateOptions
            {
                Cache = context
            });

        // All returns true on an empty sequence, so a capability with no successors passes here.
        if (items.All(s => s is Menu))
        {
            return ValidationResult.ValidResult;
        }

        // Reaching this point means at least one successor is not a Menu, so the sequence is
        // non-empty. The first element is the one reported.
        var item = items.FirstOrDefault();

        // This only triggers when the first element is itself null, since an empty sequence has
        // already passed the All check above.
        if (item == null)
        {
            return ValidationResult.ValidResult;
        }

        var name = FormatCategory(target);
        var t = _converter.Convert(item.GetType());

        // we have a capability pointing somewhere else...
        return new ValidationResult(nameof(Translations.Workflow))
        {
            Message = string.Format(
                Translations.CategoryButtonsMustPointToMenusMessage,
                    name,
                    target.Parent,
                    item,
                    t),
            PropertyMessage = string.Format(
                Translations.CategoryButtonsMustPointToMenusMessage,
                    name,
                    target.Parent,
                    item,
                    t)
        };
    }

    /// <summary>
    /// Maps the four known capability names to translated labels. Matching is exact and
    /// case-sensitive, so "scan" or "Export" is returned unchanged.
    /// </summary>
    private string FormatCategory(Capability target)
    {
        return target.Name switch
        {
            "Scan" => Translations.Scan,
            "Search" => Translations.Search,
            "List" => Translations.List,
            "Create" => Translations.Create,
            _ => target.Name
        };
    }
}
