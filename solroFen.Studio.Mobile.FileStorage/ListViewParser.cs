/*
 * Converts between a stored ListViewData record and a List view entity, in both directions.
 * LoadList builds the List for a workflow and hands the shared view fields, search capability,
 * binding class, icon, checkbox attribute and custom properties to helper parsers. It then creates
 * the ports from the list mode. SaveList writes the same fields into a new ListViewData. Load and
 * save mirror each other field by field, so a field added on one side needs the matching change on
 * the other.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using System;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class ListParser instead.")]
    internal class ListViewParser
    {
        /// <summary>
        /// Each helper parser is created once per instance and reused by both the load path and the
        /// save path.
        /// </summary>
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly IconParser _iconParser = new IconParser();
        private readonly MobileViewParser _mobileViewParser = new MobileViewParser();
        private readonly CapabilityParser _capabilityParser = new CapabilityParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        /// <summary>
        /// Ports are not read from viewData; they are rebuilt from Mode on every load.
        /// </summary>
        internal List LoadList(ListViewData viewData, Core.Entities.Workflow.Workflow workflow)
        {
            var list = new List(workflow);
            _mobileViewParser.LoadMobileView(list, viewData);
            list.OrderBy = viewData.OrderByRaw;
            // The third argument is a fixed label for the capability parser, the same way
            // MobileViewParser loads Scan, List and Create.
            list.Search = _capabilityParser.LoadCapability(viewData.Search, list, "Search");

            // The binding class is resolved against the workflow's solution, so workflow must be
            // non-null here.
            list.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);
            // The stored int is cast without a check, so a number with no matching ListMode name
            // falls through the switch below and the list gets no ports.
            list.Mode = (ListMode)viewData.Mode;

            switch (list.Mode)
            {
                // A plain list takes a complex attribute and a constraint and exposes the chosen
                // entity as an output. A reference list takes a References attribute and a
                // constraint and has no output.
                case ListMode.List:
                    list.Inputs.Add(new Input(list, "attribute", Translations.ListListAttributeDescription, PortType.ComplexAttribute));
                    list.Inputs.Add(new Input(list, "constraint", Translations.ListConstraintDescription, PortType.Constraint));
                    list.Outputs.Add(new Output(list, "selectedEntity", Translations.ListSelectedEntityDescription, PortType.Complex));
                    break;

                case ListMode.ReferenceList:
                    list.Inputs.Add(new Input(list, "attribute", Translations.ListReferenceAttributeDescription, PortType.References));
                    list.Inputs.Add(new Input(list, "constraint", Translations.ListConstraintDescription, PortType.Constraint));
                    break;
            }

            LoadTemplate(list, viewData);

            _customPropertiesParser.LoadCustomProperties(list, viewData);

            return list;
        }

        private void LoadTemplate(List view, ListViewData viewData)
        {
            // These enum casts are the inverse of the int casts in SaveTemplate.
            view.Template.Type = (ListTemplateType)viewData.Template;
            // The icon is rebuilt from two stored values, the icon and its font; SaveTemplate
            // splits it back with SaveIcon and SaveIconFont.
            view.Template.TemplateIcon = _iconParser.LoadIcon(viewData.TemplateIcon, viewData.TemplateIconFont);
            view.Template.ImageType = (ImageType)viewData.ImageType;

            LoadCheckBox(view, viewData);
            LoadLabels(view, viewData);
        }

        private void LoadCheckBox(List view, ListViewData viewData)
        {
            // The checkbox attribute is resolved through view.Workflow.Solution.
            // viewData.TemplateCheckBox must be non-null, otherwise this line throws
            // NullReferenceException.
            view.Template.TemplateCheckBox.Attribute = _attributeParser.LoadComplexAttribute(viewData.TemplateCheckBox.Attribute, view.Workflow.Solution);
            view.Template.TemplateCheckBox.IsReadOnly = viewData.TemplateCheckBox.IsReadOnly;
            view.Template.TemplateCheckBox.ShowSelectAll = viewData.TemplateCheckBox.ShowSelectAll;
        }

        /// <summary>
        /// The four label slots are fixed; each copies Value, IsBold and IsHighlighted, and
        /// SaveLabels is the exact inverse.
        /// </summary>
        private void LoadLabels(List view, ListViewData viewData)
        {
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
        /// The template steps write into viewData.TemplateCheckBox and TemplateLabel1 to
        /// TemplateLabel4 without creating them, so a new ListViewData must already hold those
        /// sub-objects.
        /// </summary>
        internal ListViewData SaveList(List view)
        {
            var viewData = new ListViewData();

            _mobileViewParser.SaveMobileView(view, viewData);
            // OrderBy is stored as its raw value and read back unchanged by LoadList.
            viewData.OrderByRaw = view.OrderBy;
            viewData.Search = _capabilityParser.SaveCapability(view.Search);

            viewData.Binding = _bindingParser.SaveClass(view.Binding);
            // Only the mode is stored, not the ports, because LoadList derives the ports from it.
            viewData.Mode = (int)view.Mode;
            SaveTemplate(view, viewData);

            _customPropertiesParser.SaveCustomProperties(view, viewData);
            
            return viewData;
        }

        private void SaveTemplate(List view, ListViewData viewData)
        {
            viewData.Template = (int)view.Template.Type;
            viewData.TemplateIcon = _iconParser.SaveIcon(view.Template.TemplateIcon);
            viewData.TemplateIconFont = _iconParser.SaveIconFont(view.Template.TemplateIcon);
            viewData.ImageType = (int)view.Template.ImageType;

            SaveCheckBox(view, viewData);
            SaveLabels(view, viewData);
        }

        private void SaveCheckBox(List view, ListViewData viewData)
        {
            viewData.TemplateCheckBox.Attribute = _attributeParser.SaveComplexAttribute(view.Template.TemplateCheckBox.Attribute);
            viewData.TemplateCheckBox.IsReadOnly = view.Template.TemplateCheckBox.IsReadOnly;
            viewData.TemplateCheckBox.ShowSelectAll = view.Template.TemplateCheckBox.ShowSelectAll;
        }

        private void SaveLabels(List view, ListViewData viewData)
        {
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
}
