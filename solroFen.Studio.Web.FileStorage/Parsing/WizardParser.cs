/*
 * Converts wizards between stored records and editor entities in both directions. LoadWizard
 * builds the Wizard first and then each page, because page attributes are resolved against the
 * wizard's solution and binding. SaveWizard walks the pages in the same way through SavePage. In
 * each direction, custom properties are copied after the core values are set. WorkflowItemParser
 * also calls LoadPage and SavePage directly for single pages, and the caller supplies the owning
 * wizard.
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
internal class WizardParser
{
    internal Wizard LoadWizard(DataClasses.WizardData wizardData, Workflow workflow)
    {
        var wizard = new Wizard(workflow)
        {
            Id = wizardData.Id,
            Name = wizardData.Name,
            Binding = _bindingParser.LoadClass(wizardData.Binding, workflow.Solution),
            Position = wizardData.Position,
            Size = wizardData.Size
        };

        // Pages are added in stored order, so the entity keeps the same sequence the file had.
        foreach (var data in wizardData.Pages)
        {
            var page = LoadPage(data, wizard);
            wizard.Pages.Add(page);
        }

        _customPropertiesParser.LoadCustomProperties(wizard, wizardData);
        return wizard;
    }

    internal Page LoadPage(DataClasses.PageData pageData, Wizard wizard)
    {
        var page = new Page(wizard)
        {
            Id = pageData.Id,
            Name = pageData.Name,
            Mode = LoadMode(pageData),
            PageIcon = _iconParser.LoadIcon(pageData.Icon, pageData.IconFont),
            ChildList = _attributeParser.LoadComplexAttribute(pageData.Attribute, wizard.Solution,
                wizard.Binding),
            TargetReference = _attributeParser.LoadComplexAttribute(pageData.TargetReference, wizard.Solution,
                wizard.Binding)
        };

        _customPropertiesParser.LoadCustomProperties(page, pageData);
        return page;
    }

    [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14")]
    private static TabMode LoadMode(DataClasses.PageData pageData)
    {
        // Mode is inferred only for records that lack one: an Attribute array with at least one
        // entry gives AttributeGroup, while null or an empty array gives Custom. A stored Mode
        // such as 1 is cast straight to TabMode.
        var isAttributeGroup = pageData.Attribute is { Length: > 0 };
        
        if (!pageData.Mode.HasValue)
            return isAttributeGroup ? TabMode.AttributeGroup : TabMode.Custom;
        
        return (TabMode)pageData.Mode.Value;
    }

    internal DataClasses.WizardData SaveWizard(Wizard wizard)
    {
        var wizardData = new DataClasses.WizardData
        {
            Id = wizard.Id,
            Name = wizard.Name,
            Binding = _bindingParser.SaveClass(wizard.Binding),
            Position = wizard.Position,
            Size = wizard.Size
        };

        foreach (var page in wizard.Pages)
        {
            wizardData.Pages.Add(SavePage(page));
        }

        _customPropertiesParser.SaveCustomProperties(wizard, wizardData);
        return wizardData;
    }

    internal DataClasses.PageData SavePage(Page page)
    {
        var pageData = new DataClasses.PageData
        {
            Id = page.Id,
            Name = page.Name,
            Mode = (int)page.Mode,
            Icon = page.PageIcon?.Value.ToString() ?? string.Empty,
            IconFont = page.PageIcon?.Font.ToString() ?? string.Empty,
            Attribute = _attributeParser.SaveComplexAttribute(page.ChildList),
            TargetReference = _attributeParser.SaveComplexAttribute(page.TargetReference)
        };
        
        _customPropertiesParser.SaveCustomProperties(page, pageData);
        return pageData;
    }

    /// <summary>
    /// These helper parsers are created once per WizardParser and reused across every load and save
    /// call.
    /// </summary>
    private readonly ClassParser _bindingParser = new ClassParser();
    private readonly AttributeParser _attributeParser = new AttributeParser();
    private readonly IconParser _iconParser = new IconParser();
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
}
