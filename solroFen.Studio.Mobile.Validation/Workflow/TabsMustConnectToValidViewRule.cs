namespace solroFen.Studio.Mobile.Validation.Workflow;

using System.Linq;
using System.Threading.Tasks;
using Contract;
using Core.Entities;
using Core.Entities.Issues;
using Mobile.Entities;
using Properties;

/// <summary>
/// Eine Validierungsregel, die sicherstellt, dass jedes <see cref="Tab"/> im <see cref="MobileWorkflow"/> eine
/// gültige Verbindung zu einem MobileView hat.
/// </summary>
internal class TabsMustConnectToValidViewRule : ValidationRule<Tab>
{
    /// <summary>
    /// Repository für den WorkflowItem
    /// </summary>
    private readonly IWorkflowItemLocator _locator;


    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="locator">Lokalisierungsservice</param>
    public TabsMustConnectToValidViewRule(IWorkflowItemLocator locator)
    {
        _locator = locator;
    }

    /// <summary>
    /// Gibt die Id der Regel zurück.
    /// </summary>
    public override string Id => "MWF0010";

    /// <summary>
    /// Die Severity (Schwere) der Regel.
    /// </summary>
    public override Severity Severity => Severity.HighestPriority;

    /// <summary>
    /// Gibt den Namen der Eigenschaft zurück, auf die die Regel angewendet wird.
    /// In diesem Fall ist es die "OutgoingItem"-Eigenschaft.
    /// </summary>
    public override string PropertyName => "OutgoingItem";

    /// <summary>
    /// Führt die Validierung für ein gegebenes Tab aus und prüft dabei, ob das Tab nur mit einer View verbunden ist.
    /// </summary>
    /// <param name="target">Das zu prüfende Tab.</param>
    /// <param name="context">Der Validierungskontext.</param>
    /// <returns>
    /// Ein ValidationResult, das angibt, ob die Validierung erfolgreich war oder nicht.
    /// </returns>
    #pragma warning disable RCS1046
    protected override async Task<ValidationResult?> EvaluateAsync(Tab target, ValidationContext context)
    {
        // The successors are looked up among the validation context's entities.
        var successors = await _locator.FindSuccessorsAsync(target, new LocateOptions { Cache = new EntityCache(context.Entities) });

        // Pointing at a tab bar or wizard is checked first and reported with its own message, so
        // such a tab never reaches the generic view check below.
        if (successors.Any(s => s is TabBar or Wizard))
        {
            // Only the first tab bar or wizard is named in the message, even if several successors
            // match.
            var item = successors.FirstOrDefault(s => s is TabBar or Wizard);

            var type = Translations.TabBar;

            // The label defaults to tab bar and switches to wizard only when the reported item is
            // a wizard.
            if (item is Wizard)
                type = Translations.Wizard;

            return new ValidationResult
            {
                Message = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, target, target.TabBar,
                    type, item),

                PropertyMessage = string.Format(Translations.TabsMustNotPointToTabBarsAndWizardsMessage, target,
                    target.TabBar, type, item),
            };
        }

        // Any successor that is not a view fails. A tab with no successors at all passes, since
        // Any on an empty sequence is false.
        if (successors.Any(s => s is not MobileView))
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.TabNeedsConnectedViewMessage, target, target.TabBar),
            };
        }

        return ValidationResult.ValidResult;
    }
}
