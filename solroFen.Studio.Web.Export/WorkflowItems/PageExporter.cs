/*
 * Exports a navigation page with its name, its icon, an attribute for list-mode pages and the path
 * reached through its outgoing edge.
 */
using System.Linq;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Page = solroFen.Studio.Web.Json.Page;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class PageExporter(
    IconExporter iconExporter,
    ActionExporter actionExporter,
    CustomPropertyExporter customPropertyExporter)
{
    internal Page ExportPage(Entities.Page page)
    {
        var result = new Page
        {
            Name = page.Name,
            Icon = iconExporter.ExportIcon(page.PageIcon)
        };
        // Only list-mode pages carry their child list as the attribute.
        if (page.Mode == TabMode.List)
            result.Attribute = page.ChildList?.ToString();
        // Without an outgoing WebEdge, the page is returned with neither a path nor custom
        // properties.
        if (page.OutgoingEdge is not WebEdge edge)
            return result;
        result.Path = actionExporter.ExportEndpointFromEdge(edge);
        result.CustomProperties = customPropertyExporter.ExportCustomProperties(page, result);
        return result;
    }

    private ReferenceInfos ExportReferenceInfos(Entities.Page page)
    {
        // Returns null when there is no target reference or when the child list has no attributes.
        // Otherwise the last attribute supplies the back reference and the class names.
        if (page.TargetReference == null)
            return null;
        var attribute = page.ChildList?.Attributes.LastOrDefault();
        if (attribute == null)
            return null;
        return new ReferenceInfos
        {
            ReferenceAttribute = attribute.BackReference?.Name,
            HTClassName = attribute.ReferenceClass?.Name,
            HTReferenceAttribute = page.TargetReference.ToString(),
            ReferenceClassName = page.TargetReference.ReferenceClass?.Name
        };
    }
}
