/*
 * Collects the data edges of all workflows and groups them by the item they end at. ExportEdges
 * turns each DataEdge into an Edge made of two path strings and drops edges whose ends cannot be
 * resolved. It then builds a map from end path to end port to the list of 'start.port' sources.
 * Paths follow routes through ExportLocator and add bracketed indexes for items nested inside a
 * view.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using Field = solroFen.Studio.Mobile.Entities.Field;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class DataEdgeExporter(ExportLocator locator)
{
    public Dictionary<string, EdgeEnd> ExportEdges(Core.Entities.Workflow.Workflow[] workflows)
    {
        var edges = new List<Edge>();
        foreach (var item in workflows.SelectMany(w => w.Items.OfType<DataEdge>()))
        {
            var edge = ExportEdge(item);
            if (edge is not null)
                edges.Add(edge);
        }
            
        var edgesMap = new Dictionary<string, EdgeEnd>();
        foreach (var i in edges)
        {
            // The end entry and its port list are created on first use; several edges into one
            // port are appended in order, e.g. ['a:Main:X.out', 'v:Main:Y[0].value'].
            if (!edgesMap.ContainsKey(i.End))
                edgesMap[i.End] = new EdgeEnd();

            var edgeEnd = edgesMap[i.End];
            if (!edgeEnd.ContainsKey(i.EndPort))
                edgeEnd[i.EndPort] = [];

            edgeEnd[i.EndPort]
                .Add(i.Start + "." + i.StartPort);
        }

        return edgesMap;
    }
        
    /// <summary>
    /// Returns null when either end has no resolvable path, so such edges are left out of the map.
    /// </summary>
    public Edge? ExportEdge(DataEdge dataEdge)
    {
        var startPath = ExportPath(dataEdge.StartPort);
        var endPath = ExportPath(dataEdge.EndPort);
        if (startPath is null || endPath is null)
            return null;
            
        return new Edge
        {
            Start = startPath,
            StartPort = dataEdge.StartPort?.Name ?? "",
            End = endPath,
            EndPort = dataEdge.EndPort?.Name ?? ""
        };

    }

    private string? ExportPath(Port? port)
    {
        if (port == null)
            return null;
        var item = port.WorkflowItem;
        // A route is replaced by the item it leads to, so the path names the real target; an
        // unresolved route yields no path.
        if (item is Route)
        {
            var locate = locator.LocateNextWorkflowItem(item);
            if (locate.Item == null) 
                return null;
                
            item = locate.Item;
        }
            
        var root = item.Root;
        if (root == null)
            return null;

        var prefix = ExportPrefix(root);
        // The path is prefix, workflow and root name, e.g. 'a:Main:Approve'; a root that is
        // neither a view nor an action gets an empty prefix.
        var path = $"{prefix}:{root.Workflow}:{root.Name}";
        // Only items nested inside a view get an index suffix; the view root itself and items
        // under action roots do not.
        if (root is MobileView && item != root)
        {
            var index = ExportIndex(item);
            if (index == null)
                return null;

            path += index;
        }

        return path;
    }

    private string? ExportIndex(Core.Entities.Workflow.WorkflowItem item)
    {
        // A field is indexed by its position in its form's field list, so the third field gives
        // '[2]'.
        if (item is Field field)
            return $"[{field.Form.Fields.ToList().IndexOf(field)}]";
            
        var indexSuffix = "";
        var parentItem = item;
        // Walks up to the root and prepends each level's position among its non-Capability
        // siblings, so a child at 1 under a parent at 0 yields '[0][1]'.
        while (parentItem.Parent != null)
        {
            var index = parentItem.Parent.Items.Where(i => i is not Capability).ToList().IndexOf(parentItem);
            indexSuffix = $"[{index}]" + indexSuffix;
            parentItem = parentItem.Parent;
        }

        return indexSuffix;
    }

    private string? ExportPrefix(Core.Entities.Workflow.WorkflowItem item)
    {
        return item switch
        {
            MobileView => "v",
            MobileAction => "a",
            _ => null
        };
    }
}

internal class Edge
{
    public required string Start { get; set; }
    public required string StartPort { get; set; }
    public required string End { get; set; }
    public required string EndPort { get; set; }
}
