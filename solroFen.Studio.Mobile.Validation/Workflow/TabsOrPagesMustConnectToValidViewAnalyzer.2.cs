/*
 * Checks where a tab or page leads: its successors, found by the locator within the current cache,
 * must include no tab bar or wizard and must all be mobile views. The base class judges tabs; the
 * derived class reuses the whole evaluation and overrides only Id and Judges to cover pages, so
 * each rule is resolved and registered as its own analyzer.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Interfaces;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

/// <summary>
/// An analyzer that checks if tabs and pages connect to a valid view and not to tab bars or wizards.
/// Tabs are judged here (MWF0010), pages by <see cref="PagesMustConnectToValidViewAnalyzer"/> (MWF0011).
/// </summary>
/// <param name="locator">The locator to find the successors of a workflow item.</param>
internal class TabsOrPagesMustConnectToValidViewAnalyzer(IWorkflowItemLocator locator) : Analyzer<MobileWorkflowItem>
{
  private readonly IWorkflowItemLocator _locator = locator;

  /// <inheritdoc/>
  public override string Id => "MWF0010";

  /// <inheritdoc/>
  public override Severity Severity => Severity.Error;

  /// <inheritdoc/>
  public override string PropertyName => nameof(ControlEdge.OutgoingControlItem);

  /// <summary>
  /// The kind of ITab this analyzer judges.
  /// </summary>
  protected virtual bool Judges(ITab item) => item is Tab;

  /// <inheritdoc/>
  protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
  {
    // The first pattern fails only for a null target, so null passes, as do items that are not
    // ITab and ITabs the current class does not judge.
    if (target is not MobileWorkflowItem item || item is not ITab tabItem || !Judges(tabItem))
    {
      return ValidationResult.ValidResult;
    }

    IEnumerable<MobileWorkflowItem> successors = await _locator.FindSuccessorsAsync(item, new LocateOptions
    {
      Cache = context,
    });

    // The wrong-kind test runs before the view test, so a tab bar or wizard successor gets its
    // specific message; the first offender found decides whether the wording says tab bar or
    // wizard.
    if (successors.Any(s => s is TabBar or Wizard))
    {
      MobileWorkflowItem wrongSuccessor = successors.FirstOrDefault(s => s is TabBar or Wizard)!;
      string tabBarOrWizard = Translations.TabBar;
      if (wrongSuccessor is Wizard)
      {
        tabBarOrWizard = Translations.Wizard;
      }

      // A tab names its tab bar and a page its wizard, and the property message repeats the text
      // of the message.
      if (tabItem is Tab tab)
      {
        return new ValidationResult("")
        {
          Message = string.Format(
              Translations.TabsMustNotPointToTabBarsAndWizardsMessage,
              tab,
              tab.TabBar,
              tabBarOrWizard,
              wrongSuccessor),
          PropertyMessage = string.Format(
              Translations.TabsMustNotPointToTabBarsAndWizardsMessage,
              tab,
              tab.TabBar,
              tabBarOrWizard,
              wrongSuccessor),
        };
      }

      if (tabItem is Page page)
      {
        return new ValidationResult("")
        {
          Message = string.Format(
              Translations.PagesMustNotPointToTabBarsAndWizardsMessage,
              page,
              page.Wizard,
              tabBarOrWizard,
              wrongSuccessor),
          PropertyMessage = string.Format(
              Translations.PagesMustNotPointToTabBarsAndWizardsMessage,
              page,
              page.Wizard,
              tabBarOrWizard,
              wrongSuccessor),
        };
      }
    }

    // Any successor that is not a MobileView fails; with no successors Any is false and the item
    // passes.
    if (successors.Any(s => s is not MobileView))
    {
      // Both branches build results with an empty identifier and no property message.
      if (tabItem is Tab tab)
      {
        return new ValidationResult(string.Empty)
        {
          Message = string.Format(Translations.TabNeedsConnectedViewMessage, tab, tab.TabBar),
        };
      }
      else if (tabItem is Page page)
      {
        return new ValidationResult(string.Empty)
        {
          Message = string.Format(Translations.PageNeedsConnectedViewMessage, page, page.Wizard),
        };
      }
    }

    return ValidationResult.ValidResult;
  }
}

/// <summary>
/// The page half of <see cref="TabsOrPagesMustConnectToValidViewAnalyzer"/>.
/// </summary>
internal class PagesMustConnectToValidViewAnalyzer(IWorkflowItemLocator locator) : TabsOrPagesMustConnectToValidViewAnalyzer(locator)
{
  /// <inheritdoc/>
  public override string Id => "MWF0011";

  /// <inheritdoc/>
  protected override bool Judges(ITab item) => item is Page;
}
