/*
 * Writes a list template's colour accents into the JSON workflow's Marks map, adding one
 * definition per list key. TryExportColorAccents reads the bound class name, the accent attribute
 * and every accent case. It converts each case value to the type of the attribute's last external
 * part and adds the result under the given key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using List = solroFen.Studio.Mobile.Entities.List;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class ColorAccentExporter(Json.Workflow jsonWorkflow, AttributeExporter attributeExporter)
{
    private readonly Json.Workflow _jsonWorkflow = jsonWorkflow;
    private readonly AttributeExporter _attributeExporter = attributeExporter;

    /// <summary>
    /// Returns false and writes nothing when the list has no binding; otherwise it adds a mark and
    /// returns true. Marks.Add throws if the key is already present, so each key can be exported
    /// only once.
    /// </summary>
    internal bool TryExportColorAccents(List list, string key)
    {
        if (list.Binding == null)
            return false;

        var valueColorMap = new TemplateColorAccentDefinition
        {
            ClassName = list.Binding.Name,
            Attribute = _attributeExporter.Export(list.Template.ColorAccentAttribute) ?? ""
        };
        var cases = new List<Json.TemplateColorAccentCase>();
        // The last attribute in the chain decides the value type; with no accent attribute this is
        // null and every case value stays a string.
        var parsedRemoteType = list.Template.ColorAccentAttribute?.Attributes.Last().ExternalAttribute?.AttributeType;
        foreach (var colorCase in list.Template.ColorAccentCases)
        {
            var tCase = new Json.TemplateColorAccentCase
            {
                Value = CastAccordingToRemoteAttributeType(colorCase.Value, parsedRemoteType),
                Color = colorCase.Color?.Value ?? ""
            };
            cases.Add(tCase);
        }

        valueColorMap.Values = cases.ToArray();
        _jsonWorkflow.Marks ??= new Dictionary<string, TemplateColorAccentDefinition[]>();
        _jsonWorkflow.Marks.Add(key, new[] { valueColorMap });
        return true;
    }

    /// <summary>
    /// Falls back to the original string when the type is null or not handled, or when the parse
    /// fails. For example, type Number turns '12' into the int 12 but leaves '1.5' as a string.
    /// </summary>
    private object CastAccordingToRemoteAttributeType(string value, Core.Entities.External.ExternalAttributeType? type)
    {
        if (type != null)
            switch (type)
            {
                case ExternalAttributeType.Number:
                    if (int.TryParse(value, out var valueInt))
                        return valueInt;
                    break;
                case ExternalAttributeType.Decimal:
                    // Parses with the invariant culture, so the decimal separator is always a dot
                    // whatever machine does the export.
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var valueFloat))
                        return valueFloat;
                    break;
                case ExternalAttributeType.Boolean:
                    if (bool.TryParse(value, out var valueBool))
                        return valueBool;
                    break;
            }

        return value;
    }
}
