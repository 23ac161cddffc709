/*
 * Reads and writes mobile workflow files as indented JSON, converting between Workflow entities
 * and WorkflowData through the workflow item parser and the custom properties parser. Loading
 * parses plain items first and collects each one with its nested AllItems. It then parses
 * transitions and edges and links their start and end items by id against that collection, so
 * items must be parsed before any edge. Saving sends control and data edges to Edges and every
 * other item to Items. File-based and string-based loads and saves share one set of serializer
 * settings.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Mobile.FileStorage.Parsing;

namespace solroFen.Studio.Mobile.FileStorage;

public class MobileWorkflowRepository : IMobileWorkflowRepository
{
    private readonly IFileSystem _fileSystem;
    private readonly IFileRepository _fileRepository;
    private readonly WorkflowItemParser _workflowItemParser;
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

    /// <summary>
    /// Auto type-name handling writes type information where a value's runtime type differs from
    /// its declared type, so derived item data can be read back. Null and default-valued members
    /// are left out, and unknown members are ignored on read.
    /// </summary>
    private readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
    {
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
        MissingMemberHandling = MissingMemberHandling.Ignore,
        DefaultValueHandling = DefaultValueHandling.Ignore,
        TypeNameHandling = TypeNameHandling.Auto,
        Converters = new List<JsonConverter>
        {
            new BaseTypeConverter()
        }
    };

    public MobileWorkflowRepository(
        IFileSystem fileSystem,
        IFileRepository fileRepository,
        INameGenerator nameGenerator)
    {
        _fileSystem = fileSystem;
        _fileRepository = fileRepository;
        // The item parser is built here from the injected name generator rather than being
        // injected itself.
        _workflowItemParser = new WorkflowItemParser(nameGenerator);
    }

    public FileAsset CreateWorkflowFile(string title, FolderAsset parentFolder)
    {
        var file = _fileRepository.CreateFile(parentFolder, title, ".mwf");

        // The file is written through the file repository because SaveWorkflow(Workflow,
        // FileAsset) does nothing for a file that does not exist yet.
        var workflowData = SaveWorkflow(new Workflow(file));

        _fileRepository.SaveFile(workflowData, file);

        return file;
    }

    public async Task<Workflow?> LoadWorkflowAsync(FileAsset file)
    {
        var workflowData = await LoadWorkflowDataAsync(file);
        // Null when the file is missing or the JSON deserializes to null. Malformed JSON is not
        // caught here, unlike LoadWorkflowItems.
        if(workflowData is null) return null;

        return LoadWorkflow(workflowData, file);
    }

    private async Task<WorkflowData?> LoadWorkflowDataAsync(FileAsset file)
    {
        var path = _fileSystem.GetAbsolutePath(file);
        if(!File.Exists(path)) return null;

        var text = await File.ReadAllTextAsync(path);
        var data = JsonConvert.DeserializeObject<WorkflowData>(text, _serializerSettings);

        return data;
    }

    private Workflow LoadWorkflow(WorkflowData workflowData, FileAsset file)
    {
        // The name comes from the file name without its extension; only the Id is read from the
        // data.
        var workflow = new Workflow(file)
        {
            Id = workflowData.Id,
            Name = file.NameWithoutExtension
        };

        // Only top-level results are added to Items; nested items are used only to resolve edge
        // endpoints.
        LoadWorkflowItemsInternal(workflowData, workflow, r => workflow.Items.Add(r.Item));

        _customPropertiesParser.LoadCustomProperties(workflow, workflowData);

        return workflow;
    }

    /// <summary>
    /// Parses a serialized item list into the given context. Invalid JSON, JSON that cannot be
    /// deserialized and a null result all give an empty array.
    /// </summary>
    public LoadWorkflowItemResult[] LoadWorkflowItems(string serialized, EditorEntity context)
    {
        try
        {
            var workflowData = JsonConvert.DeserializeObject<WorkflowData>(serialized, _serializerSettings);
            if(workflowData == null) return Array.Empty<LoadWorkflowItemResult>();

            var items = new List<LoadWorkflowItemResult>();
            LoadWorkflowItemsInternal(workflowData, context, r => items.Add(r));
            return items.ToArray();
        }
        catch(JsonReaderException)
        {
            // serialized was not a valid JSON string
            return Array.Empty<LoadWorkflowItemResult>();
        }
        catch(JsonSerializationException)
        {
            // workflowData could not be deserialized
            return Array.Empty<LoadWorkflowItemResult>();
        }
    }

    public LoadWorkflowItemResult? LoadWorkflowItem(WorkflowItemData workflowItemData, Workflow workflow)
    {
        return _workflowItemParser.LoadWorkflowItem(workflowItemData, workflow);
    }

    /// <summary>
    /// The handler receives results in a fixed order: items first, then transitions, then edges.
    /// </summary>
    private void LoadWorkflowItemsInternal(WorkflowData workflowData, EditorEntity context, Action<LoadWorkflowItemResult> handler)
    {
        var items = new List<WorkflowItem>();

        foreach(var itemData in workflowData.Items)
        {
            var result = _workflowItemParser.LoadWorkflowItem(itemData, context);

            if(result != null)
            {
                // Each item and all of its descendants are collected so that an edge can point at
                // a nested item.
                result.Item.AllItems.Concat(new[] { result.Item }).ToList().ForEach(i => items.Add(i));
                handler(result);
            }
        }

        // Transitions may be null and are then skipped. Edges has no such guard.
        foreach(var edgeData in workflowData.Transitions ?? new List<EdgeData>())
        {
            var result = _workflowItemParser.LoadWorkflowItem(edgeData, context);
            if(result is not null)
            {
                if(result.Item is IEdge edge)
                {
                    // The first item with a matching Id wins. When no item matches, the endpoint
                    // keeps whatever the parser set.
                    var startItem = items.FirstOrDefault(i => i.Id == edgeData.StartItem);

                    if(startItem is not null)
                    {
                        edge.StartItem = startItem;
                    }

                    var endItem = items.FirstOrDefault(i => i.Id == edgeData.EndItem);
                    
                    if(endItem is not null)
                    {
                        edge.EndItem = endItem;
                    }

                    // Ports are resolved by name on the endpoints just assigned. For example, a
                    // StartPort of "out" selects the start item's output named "out". A missing
                    // start item or an unmatched name leaves the port null.
                    if(edge is DataEdge dataEdge && edgeData is DataEdgeData dataEdgeData)
                    {
                        if(dataEdgeData.StartPort != null)
                            dataEdge.StartPort = dataEdge.StartItem?.Outputs.FirstOrDefault(o => o.Name == dataEdgeData.StartPort);
                        if(dataEdgeData.EndPort != null)
                            dataEdge.EndPort = dataEdge.EndItem?.Inputs.FirstOrDefault(i => i.Name == dataEdgeData.EndPort);
                    }
                }
                
                // Transition results are passed on even when their item is not an edge.
                handler(result);
            }
        }

        foreach(var edgeData in workflowData.Edges)
        {
            var result = _workflowItemParser.LoadWorkflowItem(edgeData, context);
            if(result is null) continue;

            if(result.Item is IEdge edge)
            {
                var startItem = items.FirstOrDefault(i => i.Id == edgeData.StartItem);

                if(startItem is not null)
                {
                    edge.StartItem = startItem;
                }

                var endItem = items.FirstOrDefault(i => i.Id == edgeData.EndItem);

                if(endItem is not null)
                {
                    edge.EndItem = endItem;
                }

                if(edge is DataEdge dataEdge && edgeData is DataEdgeData dataEdgeData)
                {
                    if(dataEdgeData.StartPort != null)
                        dataEdge.StartPort = dataEdge.StartItem?.Outputs.FirstOrDefault(o => o.Name == dataEdgeData.StartPort);
                    if(dataEdgeData.EndPort != null)
                        dataEdge.EndPort = dataEdge.EndItem?.Inputs.FirstOrDefault(i => i.Name == dataEdgeData.EndPort);
                }
            }

            handler(result);
        }
    }

    /// <summary>
    /// A file that does not exist is skipped silently, so this method never creates files.
    /// </summary>
    public void SaveWorkflow(Workflow workflow, FileAsset file)
    {
        var path = _fileSystem.GetAbsolutePath(file);

        if(!File.Exists(path)) return;

        var json = JsonConvert.SerializeObject(SaveWorkflow(workflow), _serializerSettings);

        File.WriteAllText(path, json);
    }

    private WorkflowData SaveWorkflow(Workflow workflow)
    {
        // Only the Id is stored; the name is rebuilt from the file name on load.
        var workflowData = new WorkflowData { Id = workflow.Id };

        SaveWorkflowItems(workflow.Items, workflowData);

        _customPropertiesParser.SaveCustomProperties(workflow, workflowData);

        return workflowData;
    }

    private void SaveWorkflowItems(IEnumerable<WorkflowItem> items, WorkflowData workflowData)
    {
        // Only ControlEdge and DataEdge go to Edges. Anything else, including other IEdge types,
        // is removed by Except and written to Items.
        var edges = items.OfType<ControlEdge>();
        var dataEdges = items.OfType<DataEdge>();

        var edgeList = new List<MobileWorkflowItem>();
        edgeList.AddRange(edges);
        edgeList.AddRange(dataEdges);

        foreach(var edge in edgeList)
        {
            // Parser results that are not EdgeData are dropped.
            if(_workflowItemParser.SaveWorkflowItem(edge) is EdgeData edgeData)
            {
                workflowData.Edges.Add(edgeData);
            }
        }

        var workflowItems = items.Except(edgeList);

        foreach(var workflowItem in workflowItems)
        {
            // Results that are not WorkflowItemData are dropped.
            if(_workflowItemParser.SaveWorkflowItem(workflowItem) is WorkflowItemData ownerData)
            {
                workflowData.Items.Add(ownerData);
            }
        }
    }

    /// <summary>
    /// Serializes a loose item array without a workflow Id. LoadWorkflowItems reads this output
    /// back.
    /// </summary>
    public string SaveWorkflowItems(WorkflowItem[] items)
    {
        var workflowData = new WorkflowData();
        SaveWorkflowItems(items, workflowData);
        return JsonConvert.SerializeObject(workflowData, _serializerSettings);
    }
}
