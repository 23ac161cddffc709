/*
 * Creates the "dashButton" visual for a tile, stores it in the shared JSON workflow's Visuals, and
 * returns its id. It returns null when the tile's parent has no children or no child container
 * holds the tile.
 */
using solroFen.Studio.Core.Entities.Workflow;
using Json = solroFen.Studio.Mobile.Json;
using Entities = solroFen.Studio.Mobile.Entities;
namespace solroFen.Studio.Mobile.Export.Workflow;

internal class VisualExporter(Json.Workflow jsonWorkflow, IconExporter iconExporter, CustomPropertyExporter customPropertyExporter)
{
    public string? ExportVisual(Entities.Tile tile)
    {
        if (tile.Parent is not IHaveChildren childrenContainer)
        {
            return null;
        }
        
        var container = childrenContainer.GetChildContainer(tile);
        
        if (container == null)
        {
            return null;
        }
        
        // The position is one-based: the third tile in its container gives 3 and the id
        // "workflow:parent:3". A tile that IndexOf does not find would give 0.
        var index = container.IndexOf(tile) + 1;

        var id = $"{tile.Workflow}:{tile.Parent}:{index}";
        
        var visual = new Json.Visual
        {
            Type = "dashButton",
            Name = tile.Name,
            Image = iconExporter.ExportIcon(tile.TileIcon)
        };
        
        // Writing by key replaces any visual already stored under the same id.
        jsonWorkflow.Visuals[id] = visual;
        
        customPropertyExporter.ExportCustomProperties(tile, visual);
        
        return id;
    }
}
