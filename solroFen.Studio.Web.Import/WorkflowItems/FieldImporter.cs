/*
 * Converts one JSON field into a Field owned by the given section. The field's attribute is
 * resolved against the section's form binding first, because the color attribute is derived from
 * that resolved attribute. Width and control type come from the string mappings below. Issues from
 * attribute resolution and from reference-picker import are gathered into one list and returned
 * with the field. Custom properties are applied last and add no issues.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class FieldImporter(INamingScopeManager namingScopeManager)
    {
        private readonly AttributeImporter _attributeImporter = new AttributeImporter();
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();
        private readonly ColorAttributeImporter _colorAttributeImporter = new ColorAttributeImporter();
        private readonly ReferencePickerImporter _referencePickerImporter = new ReferencePickerImporter(namingScopeManager);


        internal ImportResult<Field> ImportField(Json.Field jsonField, Section section)
        {
            var issues = new List<ImportIssue>();
            var attributeResult = _attributeImporter.ImportComplexAttribute(jsonField.Attribute,
                section.Form.Binding);
            issues.AddRange(attributeResult.Issues);
            var field = new Field(section)
            {
                Name = jsonField.Label ?? string.Empty,
                Parent = section,
                Attribute = attributeResult.Result,
                ColorAttribute = _colorAttributeImporter.ImportReferencePickerSourceColorAttribute(
                    attributeResult.Result, jsonField.ColorAttribute),
                ControlType = ImportControlType(jsonField.ControlType),
                Width = ImportClassAsWidth(jsonField.Class),
                HelpText = jsonField.HelpText ?? string.Empty
            };
            // Runs only after the field object exists, since the reference picker and the custom
            // properties are written onto the field itself.
            var referencePickerIssues
                = _referencePickerImporter.ImportReferencePicker(field, jsonField);
            issues.AddRange(referencePickerIssues);
            _customPropertyImporter.ImportCustomProperties(field, jsonField.CustomProperties);
            return new ImportResult<Field>(field, issues);
        }

        /// <summary>
        /// Reads a Bootstrap-style "col-lg-N" class as a width from 1 to 12, and anything else
        /// falls back to 6. For example "col-lg-4" gives 4, while "col-lg-13", "col-lg-x",
        /// "col-md-4" and null all give 6.
        /// </summary>
        private int ImportClassAsWidth(string? jsonClass)
        {
            if (jsonClass == null)
                return 6;
            if (!jsonClass.StartsWith("col-lg-"))
                return 6;
            // Index 7 is the length of the "col-lg-" prefix, so only the trailing number is
            // parsed.
            if (!int.TryParse(jsonClass[7..], out var result))
                return 6;
            if (result < 1 || result > 12)
                return 6;
            return result;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Text" or an unknown name becomes
        /// ControlType.Default.
        /// </summary>
        private ControlType ImportControlType(string controlType)
        {
            return controlType switch
            {
                "text" => ControlType.Text,
                "textarea" => ControlType.TextArea,
                "svg" => ControlType.Svg,
                "mermaid" => ControlType.Mermaid,
                "html" => ControlType.Html,
                _ => ControlType.Default
            };
        }
    }
}
