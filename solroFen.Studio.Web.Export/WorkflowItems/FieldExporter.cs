/*
 * Converts a designer field into its JSON field by mapping label, attribute, colour, control type,
 * grid width and help text. It then adds reference-picker data and custom properties to the
 * result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Routines;
using Field = solroFen.Studio.Web.Json.Field;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class FieldExporter(
    ReferencePickerExporter referencePickerExporter,
    CustomPropertyExporter customPropertyExporter,
    ColorAttributeConverter colorAttributeConverter)
{
    internal Field ExportField(Entities.Field field)
    {
        var result = new Field
        {
            Label = field.Name,
            Attribute = field.Attribute?.ToString(),
            UseDisplayColor = field.ColorAttribute != null,
            ColorAttribute = colorAttributeConverter.ConvertColorAttribute(field.Attribute, field.ColorAttribute),
            ControlType = ExportControlType(field.ControlType),
            Class = ExportWidth(field.Width),
            HelpText = !string.IsNullOrWhiteSpace(field.HelpText) ? field.HelpText : null
        };
        // Fills in picker columns and a filter only when the field leads to a column-chooser list.
        // Custom properties are exported afterwards from the finished field.
        referencePickerExporter.ExportReferencePicker(field, result);

        result.CustomProperties = customPropertyExporter.ExportCustomProperties(field, result);
        return result;
    }

    private string ExportWidth(int width)
    {
        // Widths follow a 12-column grid. Out-of-range values and the default 6 emit no class, so
        // 4 becomes "col-lg-4" while 6 or 13 give null.
        if (width is < 1 or > 12)
            return null;

        if (width == 6) // default width
            return null;

        return $"col-lg-{width}";
    }

    private string ExportControlType(ControlType controlType)
    {
        // Control types without a mapping give null.
        return controlType switch
        {
            ControlType.Text => "text",
            ControlType.TextArea => "textarea",
            ControlType.SVG => "svg",
            ControlType.Mermaid => "mermaid",
            ControlType.HTML => "html",
            _ => null
        };
    }
}
