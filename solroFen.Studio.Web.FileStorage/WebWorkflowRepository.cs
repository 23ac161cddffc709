/*
 * Reads and writes workflow files as indented JSON using Newtonsoft, and also turns a set of items
 * into a JSON string and back. Loading deserialises WebWorkflowData. LoadWorkflowItemsInternal
 * then builds the nodes first, recording each node and its nested items, and afterwards builds
 * transitions and edges, wiring their endpoints by id against those recorded nodes. Each result
 * goes to a callback, which either adds it to a workflow or collects it for the caller. Saving
 * splits items into edges and other items and writes both lists through WorkflowItemParser, using
 * the same serializer settings as loading.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.Parsing;

namespace solroFen.Studio.Web.FileStorage;

public class WebWorkflowRepository : IWebWorkflowRepository
   {
      private IFileSystem _fileSystem;
      private IFileRepository _fileRepository;
      private readonly WorkflowItemParser _workflowItemParser;
      private readonly CustomPropertiesParser _customPropertiesParser;

      /// <summary>
      /// TypeNameHandling.Auto writes type names where the declared type differs, so derived item
      /// data survives a round trip. Null and default values are omitted, so a property at its
      /// default reads back as that default. Unknown JSON members are skipped on read.
      /// </summary>
      private readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
                                                                    {
                                                                       Formatting = Formatting.Indented,
                                                                       NullValueHandling = NullValueHandling.Ignore,
                                                                       MissingMemberHandling = MissingMemberHandling.Ignore,
                                                                       DefaultValueHandling = DefaultValueHandling.Ignore,
                                                                       TypeNameHandling = TypeNameHandling.Auto,
                                                                       Converters = new List<JsonConverter> { new BaseTypeConverter() }
                                                                    };

      public WebWorkflowRepository(IFileSystem fileSystem, IFileRepository fileRepository)
      {
         _fileSystem = fileSystem;
         _fileRepository = fileRepository;
         _workflowItemParser = new WorkflowItemParser();
         _customPropertiesParser = new CustomPropertiesParser();
      }

      public FileAsset CreateWorkflowFile(string title, FolderAsset parentFolder)
      {
         // Creates the file on disk and writes an empty workflow into it.
         var workflowFile = _fileRepository.CreateFile(parentFolder, title, ".swf");
         // A new workflow has no items, so the file holds only its id and any custom properties.
         var workflowData = SaveWorkflow(new Workflow(workflowFile));
         _fileRepository.SaveFile(workflowData, workflowFile);
         return workflowFile;
      }

      public async Task<Workflow?> LoadWorkflowAsync(FileAsset file)
      {
         // Returns null when the file is missing or the JSON yields null.
         var workflowData = await LoadWorkflowDataAsync(file);
         if (workflowData == null) return null;
         return LoadWorkflow(workflowData, file);
      }

      private async Task<WebWorkflowData?> LoadWorkflowDataAsync(FileAsset file)
      {
         var fn = _fileSystem.GetAbsolutePath(file);
         // A missing file gives null rather than an exception, but malformed JSON is not caught
         // here and its exception reaches the caller.
         if (!File.Exists(fn)) return null;
         var text = await File.ReadAllTextAsync(fn);
         return JsonConvert.DeserializeObject<WebWorkflowData>(text, _serializerSettings);
      }

      private Workflow LoadWorkflow(WebWorkflowData workflowData, FileAsset file)
      {
         // The name comes from the file name, not the stored data, so renaming the file renames
         // the workflow.
         var workflow = new Workflow(file) { Id = workflowData.Id, Name = file.NameWithoutExtension};
         
         //this now also loads dependencies between items
         LoadWorkflowItemsInternal(workflowData, workflow, r =>
                                                           {
                                                              // Only top-level results are added; nested items are
                                                              // reachable through their parent item.
                                                              workflow.Items.Add(r.Item);
                                                           });

         _customPropertiesParser.LoadCustomProperties(workflow, workflowData);

         return workflow;
      }

      /// <summary>
      /// Returns an empty array for null or malformed JSON, and other exceptions propagate. The
      /// items are built with context as their owner but are not added to it.
      /// </summary>
      public LoadWorkflowItemResult[] LoadWorkflowItems(string serialized, EditorEntity context)
      {
         try
         {
            var workflowData =
               JsonConvert.DeserializeObject<WebWorkflowData>(serialized,
                                                              _serializerSettings);
            if (workflowData == null) return Array.Empty<LoadWorkflowItemResult>();

            var items = new List<LoadWorkflowItemResult>();
            LoadWorkflowItemsInternal(workflowData, context, r =>
                                                             {
                                                                items.Add(r);
                                                             });

            return items.ToArray();
         }
         catch (JsonReaderException)
         {
            return Array.Empty<LoadWorkflowItemResult>();
         }
         catch (JsonSerializationException)
         {
            return Array.Empty<LoadWorkflowItemResult>();
         }
      }

      public LoadWorkflowItemResult LoadWorkflowItem(WorkflowItemData workflowItemData,
         Workflow workflow)
      {
	      // A single item is parsed directly; edge endpoints are not wired here.
	      var result = _workflowItemParser.LoadWorkflowItem(workflowItemData, workflow);
	      return result;
      }

      private void LoadWorkflowItemsInternal(WebWorkflowData workflowData, EditorEntity context, Action<LoadWorkflowItemResult> handler)
      {
         // Lookup list of every node and its nested items, used only to resolve edge endpoints by
         // id.
         var items = new List<WorkflowItem>();
         foreach (var itemData in workflowData.Items)
         {
            var result = _workflowItemParser.LoadWorkflowItem(itemData, context);
            if (result != null)
            {
               // Adds the item's AllItems plus the item itself, so an edge may point at a
               // container or at anything nested in it; a node with two children adds three
               // entries.
               result.Item.AllItems.Concat(new[] { result.Item }).ToList().ForEach((i) => items.Add(i));
               handler(result);
            }
         }

         //this is to set references to items for edges
         foreach (var edgeData in workflowData.Transitions ?? new List<WebEdgeData>())
         {
            // Transitions may be absent and are handled exactly like Edges; a parse result that is
            // not an IEdge is dropped without reaching the handler.
            var result = _workflowItemParser.LoadWorkflowItem(edgeData, context);
            if (result?.Item is IEdge edge)
            {
               // With duplicate ids the first match wins; an id with no match leaves the endpoint
               // as the parser set it.
               var edgeStart = items.FirstOrDefault((i) => i.Id == edgeData.StartItem);
               if (edgeStart != null)
               {
                  edge.StartItem = edgeStart;
               }

               var edgeEnd = items.FirstOrDefault((i) => i.Id == edgeData.EndItem);
               if (edgeEnd != null)
               {
                  edge.EndItem = edgeEnd;
               }

               handler(result);
            }
         }

         // Unlike Transitions, Edges must be present, since it is iterated without a null
         // fallback.
         foreach (var edgeData in workflowData.Edges)
         {
            var result = _workflowItemParser.LoadWorkflowItem(edgeData, context);
            if (result?.Item is IEdge edge)
            {
               var edgeStart = items.FirstOrDefault((i) => i.Id == edgeData.StartItem);
               if (edgeStart != null)
               {
                  edge.StartItem = edgeStart;
               }

               var edgeEnd = items.FirstOrDefault((i) => i.Id == edgeData.EndItem);
               if (edgeEnd != null)
               {
                  edge.EndItem = edgeEnd;
               }

               handler(result);
            }
         }
      }

      public void SaveWorkflow(Workflow workflow, FileAsset file)
      {
         string absolutePath = _fileSystem.GetAbsolutePath(file);
         // Writes only over an existing file; if the file is missing, nothing is saved and no
         // error is raised.
         if (!File.Exists(absolutePath)) return;

         var workflowData = SaveWorkflow(workflow);
         // Uses the same settings as loading, so type names and omitted defaults read back
         // consistently.
         var text = JsonConvert.SerializeObject(workflowData, _serializerSettings);
         File.WriteAllText(absolutePath, text);
      }

      private WorkflowData SaveWorkflow(Workflow workflow)
      {
         var workflowData = new WorkflowData { Id = workflow.Id };
         SaveWorkflowItems(workflow.Items, workflowData);
         _customPropertiesParser.SaveCustomProperties(workflow, workflowData);
         return workflowData;
      }

      private void SaveWorkflowItems(IEnumerable<WorkflowItem> items, WorkflowData workflowData)
      {
         // Only WebEdge instances are saved as edges; the sequence is lazy and is evaluated again
         // by Except below.
         var edges = items.OfType<WebEdge>();
         foreach (var edge in edges)
         {
            var edgeData = _workflowItemParser.SaveWorkflowItem(edge);
            // Edge data that is not EdgeData is dropped.
            if (edgeData is EdgeData data)
            {
               workflowData.Edges.Add(data);
            }
         }

         // Except compares with default equality and also removes duplicates, so an item listed
         // twice is saved once.
         var nodes = items.Except(edges);
         foreach (var node in nodes)
         {
            var nodeData = _workflowItemParser.SaveWorkflowItem(node);
            if (nodeData != null)
            {
               workflowData.Items.Add(nodeData);
            }
         }
      }

      public string SaveWorkflowItems(WorkflowItem[] items)
      {
         // A fresh WorkflowData with no id; the resulting string is what LoadWorkflowItems reads
         // back, with Items and Edges restored.
         var workflowData = new WorkflowData();
         SaveWorkflowItems(items, workflowData);
         return JsonConvert.SerializeObject(workflowData, _serializerSettings);
      }
   }
