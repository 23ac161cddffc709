/*
 * Reads obsolete wizard view records into Wizard entities. It has no save side, so
 * WorkflowItemParser writes such wizards back through WizardParser as WizardData. The wizard is
 * built before its pages so that each page can resolve its child list against the wizard's
 * solution and binding.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.FileStorage.Parsing;

/// <summary>
/// Parser for a <see cref="Wizard"/> object.
/// </summary>
[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class WizardParser instead.")]
internal class WizardViewParser
{
    internal Wizard LoadWizard(DataClasses.WizardViewData wizardViewData, Workflow workflow)
    {
        var wizard = new Wizard(workflow)
        {
            Id = wizardViewData.Id,
            Name = wizardViewData.Name,
            Binding = _bindingParser.LoadClass(wizardViewData.Binding, workflow.Solution),
            Position = wizardViewData.Position,
            Size = wizardViewData.Size
        };

        // Pages need the wizard's binding already set, so this step must stay after the wizard is
        // created.
        LoadPages(wizardViewData, wizard);

        _customPropertiesParser.LoadCustomProperties(wizard, wizardViewData);
        return wizard;
    }

    private void LoadPages(DataClasses.WizardViewData wizardViewData, Wizard wizard)
    {
        foreach (var pageData in wizardViewData.Pages)
        {
            var page = new Page(wizard)
            {
                Id = pageData.Id,
                Name = pageData.Name,
                Mode = LoadMode(pageData),
                PageIcon = _iconParser.LoadIcon(pageData.Icon, pageData.IconFont),
                ChildList = _attributeParser.LoadComplexAttribute(pageData.Attribute, wizard.Solution, wizard.Binding)
            };
            // Each page's custom properties are loaded before the page is added, and the wizard's
            // own properties are loaded after all pages.
            _customPropertiesParser.LoadCustomProperties(page, pageData);
            
            wizard.Pages.Add(page);
        }
    }
    
    [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14")]
    private static TabMode LoadMode(DataClasses.PageData pageData)
    {
        // This is the same rule as in WizardParser: without a stored Mode, a non-empty Attribute
        // array means AttributeGroup and anything else means Custom.
        var isAttributeGroup = pageData.Attribute is { Length: > 0 };
        
        if (!pageData.Mode.HasValue)
            return isAttributeGroup ? TabMode.AttributeGroup : TabMode.Custom;
        
        return (TabMode)pageData.Mode.Value;
    }

    /// <summary>
    /// These helper parsers live as long as this instance and are shared by all pages.
    /// </summary>
    private readonly ClassParser _bindingParser = new ClassParser();
    private readonly AttributeParser _attributeParser = new AttributeParser();
    private readonly IconParser _iconParser = new IconParser();
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
}
