/*
 * Renders an attribute as text with '$' replaced by 'dollar'; null stays null.
 */
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class AttributeExporter
{
    public string? Export(ComplexAttribute? attribute) => attribute?.ToString().Replace("$", "dollar");
}
