/*
 * Converts between the stored ListData record of a mobile list view and the List entity used in a
 * workflow, in both directions. LoadList fills a new List from the data and SaveList builds a new
 * ListData from a List, each delegating shared parts to sub-parsers held in fields. Loading must
 * set the binding class before the template, because the template's color accent attribute is
 * resolved against that binding. Input and output ports are not stored; they are rebuilt from the
 * list mode on every load.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class ListParser
{
    /// <summary>
    /// The sub-parsers are created once per ListParser and reused by both the load and the save
    /// paths; they are the only state this class holds.
    /// </summary>
    private readonly ClassParser _bindingParser = new();
    private readonly AttributeParser _attributeParser = new();
    private readonly IconParser _iconParser = new();
    private readonly MobileViewParser _mobileViewParser = new();
    private readonly CapabilityParser _capabilityParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Builds the List for the given workflow. The steps run in order: common view fields, order
    /// and search, binding, mode with its ports, template, then custom properties.
    /// </summary>
    internal List LoadList(ListData viewData, Workflow workflow)
    {
        var view = new List(workflow);

        _mobileViewParser.LoadMobileView(view, viewData);

        view.OrderBy = viewData.OrderByRaw;
        // The capability is given the view itself and the name "Search", so it is loaded after the
        // view exists.
        view.Search = _capabilityParser.LoadCapability(viewData.Search, view, "Search");
        // Must come before LoadTemplate, which passes view.Binding when resolving
        // ColorAccentAttribute.
        view.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);

        // A plain int cast, so a stored number with no matching ListMode member is kept as is, and
        // it falls to neither case below.
        view.Mode = (ListMode)viewData.Mode;

        // Ports are derived only from the mode. Selection gets an entity-list attribute, a
        // constraint and a selectedEntity output. Relationship gets a reference attribute and a
        // constraint but no output. Any other mode adds no ports.
        switch (view.Mode)
        {
            case ListMode.Selection:
            {
                view.Inputs.Add(new Input(view, "attribute", Mobile.Entities.Properties.Translations.ListListAttributeDescription, PortType.TypeList));
                view.Inputs.Add(new Input(view, "constraint", Mobile.Entities.Properties.Translations.ListConstraintDescription, PortType.Expression));
                view.Outputs.Add(new Output(view, "selectedEntity", Mobile.Entities.Properties.Translations.ListSelectedEntityDescription, PortType.Entity));
                break;
            }
            case ListMode.Relationship:
            {
                view.Inputs.Add(new Input(view, "attribute", Mobile.Entities.Properties.Translations.ListReferenceAttributeDescription, PortType.Reference));
                view.Inputs.Add(new Input(view, "constraint", Mobile.Entities.Properties.Translations.ListConstraintDescription, PortType.Expression));
                break;
            }
        }

        LoadTemplate(view, viewData);

        _customPropertiesParser.LoadCustomProperties(view, viewData);

        return view;
    }

    private void LoadTemplate(List view, ListData viewData)
    {
        // Enum fields are cast straight from ints, mirroring the int casts in SaveTemplate.
        view.Template.Type = (ListTemplateType)viewData.Template;
        // The icon and its font are stored as two separate values and combined here; SaveTemplate
        // splits them again.
        view.Template.TemplateIcon = _iconParser.LoadIcon(viewData.TemplateIcon, viewData.TemplateIconFont);
        view.Template.ImageType = (ImageType)viewData.ImageType;
        view.Template.ColorAccentAttribute = _attributeParser.LoadComplexAttribute(viewData.ColorAccentAttribute, view.Workflow.Solution, view.Binding);

        LoadColorAccentCases(view, viewData);
        LoadCheckBox(view, viewData);
        LoadLabels(view, viewData);
    }

    private void LoadColorAccentCases(List view, ListData viewData)
    {
        foreach (var colorAccentCaseData in viewData.ColorAccentCases)
        {
            // A null stored color stays null rather than becoming a Color with a null value, so
            // cases without a color survive a save and load unchanged.
            var colorAccentCase = new TemplateColorAccentCase(view.Template)
            {
                Color = colorAccentCaseData.Color == null ? null : new Core.Entities.Color
                {
                    Value = colorAccentCaseData.Color
                },
                Value = colorAccentCaseData.Value
            };

            view.Template.ColorAccentCases.Add(colorAccentCase);
        }
    }

    private void LoadCheckBox(List view, ListData viewData)
    {
        // Unlike the color accent attribute, the checkbox attribute is resolved with a null
        // binding.
        view.Template.TemplateCheckBox.Attribute = _attributeParser.LoadComplexAttribute(viewData.TemplateCheckBox.Attribute, view.Workflow.Solution, null);
        view.Template.TemplateCheckBox.IsReadOnly = viewData.TemplateCheckBox.IsReadOnly;
        view.Template.TemplateCheckBox.ShowSelectAll = viewData.TemplateCheckBox.ShowSelectAll;
    }

    private void LoadLabels(List view, ListData viewData)
    {
        // The template has four fixed label slots, each copied field by field. A new slot must be
        // added here and in SaveLabels.
        view.Template.TemplateLabel1.Value = viewData.TemplateLabel1.Value;
        view.Template.TemplateLabel1.IsBold = viewData.TemplateLabel1.IsBold;
        view.Template.TemplateLabel1.IsHighlighted = viewData.TemplateLabel1.IsHighlighted;

        view.Template.TemplateLabel2.Value = viewData.TemplateLabel2.Value;
        view.Template.TemplateLabel2.IsBold = viewData.TemplateLabel2.IsBold;
        view.Template.TemplateLabel2.IsHighlighted = viewData.TemplateLabel2.IsHighlighted;

        view.Template.TemplateLabel3.Value = viewData.TemplateLabel3.Value;
        view.Template.TemplateLabel3.IsBold = viewData.TemplateLabel3.IsBold;
        view.Template.TemplateLabel3.IsHighlighted = viewData.TemplateLabel3.IsHighlighted;

        view.Template.TemplateLabel4.Value = viewData.TemplateLabel4.Value;
        view.Template.TemplateLabel4.IsBold = viewData.TemplateLabel4.IsBold;
        view.Template.TemplateLabel4.IsHighlighted = viewData.TemplateLabel4.IsHighlighted;
    }

    /// <summary>
    /// The mirror of LoadList. Ports are not written, since LoadList recreates them from Mode.
    /// </summary>
    internal ListData SaveList(List view)
    {
        var viewData = new ListData();

        _mobileViewParser.SaveMobileView(view, viewData);

        viewData.OrderByRaw = view.OrderBy;
        viewData.Search = _capabilityParser.SaveCapability(view.Search);
        viewData.Binding = _bindingParser.SaveClass(view.Binding);

        // Stored as the underlying int. For example, a mode saved as 3 loads back as (ListMode)3.
        viewData.Mode = (int)view.Mode;

        SaveTemplate(view, viewData);

        _customPropertiesParser.SaveCustomProperties(view, viewData);

        return viewData;
    }

    private void SaveTemplate(List view, ListData viewData)
    {
        viewData.Template = (int)view.Template.Type;
        // The icon is split into two fields here, which LoadTemplate recombines through LoadIcon.
        viewData.TemplateIcon = _iconParser.SaveIcon(view.Template.TemplateIcon);
        viewData.TemplateIconFont = _iconParser.SaveIconFont(view.Template.TemplateIcon);
        viewData.ImageType = (int)view.Template.ImageType;
        viewData.ColorAccentAttribute = _attributeParser.SaveComplexAttribute(view.Template.ColorAccentAttribute);

        SaveColorAccentCases(view, viewData);
        SaveCheckBox(view, viewData);
        SaveLabels(view, viewData);
    }

    private void SaveColorAccentCases(List view, ListData viewData)
    {
        foreach (var colorAccentCase in view.Template.ColorAccentCases)
        {
            // Color?.Value writes null when a case has no color, which LoadColorAccentCases turns
            // back into a null Color.
            var colorAccentCaseData = new TemplateColorAccentCaseData
            {
                Color = colorAccentCase.Color?.Value,
                Value = colorAccentCase.Value
            };

            viewData.ColorAccentCases.Add(colorAccentCaseData);
        }
    }

    private void SaveCheckBox(List view, ListData viewData)
    {
        // Saved without any binding context, matching the null binding used in LoadCheckBox.
        viewData.TemplateCheckBox.Attribute = _attributeParser.SaveComplexAttribute(view.Template.TemplateCheckBox.Attribute);
        viewData.TemplateCheckBox.IsReadOnly = view.Template.TemplateCheckBox.IsReadOnly;
        viewData.TemplateCheckBox.ShowSelectAll = view.Template.TemplateCheckBox.ShowSelectAll;
    }

    private void SaveLabels(List view, ListData viewData)
    {
        // These copy the same four slots as LoadLabels in the opposite direction.
        viewData.TemplateLabel1.Value = view.Template.TemplateLabel1.Value;
        viewData.TemplateLabel1.IsBold = view.Template.TemplateLabel1.IsBold;
        viewData.TemplateLabel1.IsHighlighted = view.Template.TemplateLabel1.IsHighlighted;

        viewData.TemplateLabel2.Value = view.Template.TemplateLabel2.Value;
        viewData.TemplateLabel2.IsBold = view.Template.TemplateLabel2.IsBold;
        viewData.TemplateLabel2.IsHighlighted = view.Template.TemplateLabel2.IsHighlighted;

        viewData.TemplateLabel3.Value = view.Template.TemplateLabel3.Value;
        viewData.TemplateLabel3.IsBold = view.Template.TemplateLabel3.IsBold;
        viewData.TemplateLabel3.IsHighlighted = view.Template.TemplateLabel3.IsHighlighted;

        viewData.TemplateLabel4.Value = view.Template.TemplateLabel4.Value;
        viewData.TemplateLabel4.IsBold = view.Template.TemplateLabel4.IsBold;
        viewData.TemplateLabel4.IsHighlighted = view.Template.TemplateLabel4.IsHighlighted;
    }
}
