/*
 * Registers the mobile routine services with the service registry and turns solution-wide messages
 * into export flags on mobile projects. Initialize subscribes one handler per message type and
 * keeps the EndpointUpdater that the rename handler needs. Image file changes and language edits
 * set IncrementResourcesVersionOnExport, while class edits set IncrementContractVersionOnExport,
 * so the next export raises the matching version. Renaming a workflow file also rewrites the
 * endpoints of the project that named the workflow by its old name.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Managers;
using solroFen.Studio.Mobile.Routines.Remove;
using System;
using System.Linq;

namespace solroFen.Studio.Mobile.Routines;

public class RoutinesComponent : IComponent, IServiceContributor
{
    /// <summary>
    /// Uses the namespace of this class as the component name, or an empty string if the type has
    /// no namespace.
    /// </summary>
    public string Name { get; } = typeof(RoutinesComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IProjectCreator, CreateProjectRoutine>();
        registry.RegisterService<IFileCreator, CreateFileRoutine>();
        registry.RegisterService<IMobileWorkflowItemManager, MobileWorkflowItemManager>();
        // Registered under its own concrete type, which is the type Initialize asks for as its
        // second parameter.
        registry.RegisterService<EndpointUpdater>();
        registry.RegisterService<IDomainManager, DomainManager>();
        registry.RegisterService<IClassListener, ClassListener>();
        registry.RegisterService<IAttributeListener, AttributeListener>();
        registry.RegisterService<IWorkflowItemLocator, WorkflowItemLocator>();
        registry.RegisterService<IMobileWorkflowItemRemover, MobileWorkflowItemRemover>();
        registry.RegisterService<IControlEdgeManager, ControlEdgeManager>();
        registry.RegisterService<IDataEdgeManager, DataEdgeManager>();
        registry.RegisterService<IRouteManager, RouteManager>();
        registry.RegisterService<IIfManager, IfManager>();
        registry.RegisterService<ISwitchManager, SwitchManager>();
        registry.RegisterService<ISwitchOnAttributeActionManager, SwitchOnAttributeActionManager>();
        registry.RegisterService<ISwitchOnValueActionManager, SwitchOnValueActionManager>();
        registry.RegisterService<ICaseManager, CaseManager>();
        registry.RegisterService<ICreateEntityManager, CreateEntityManager>();
        registry.RegisterService<IEditEntityManager, EditEntityManager>();
        registry.RegisterService<IAttributeValueActionManager, AttributeValueActionManager>();
        registry.RegisterService<IFindEntityManager, FindEntityManager>();
        registry.RegisterService<IAddFileManager, AddFileManager>();
        registry.RegisterService<IScanCodeManager, ScanCodeManager>();
        registry.RegisterService<ISyncDatabaseManager, SyncDatabaseManager>();
        registry.RegisterService<IScriptManager, ScriptManager>();
        registry.RegisterService<IShowMessageManager, ShowMessageManager>();
        registry.RegisterService<IAccessEntityManager, AccessEntityManager>();
        registry.RegisterService<IEqualsManager, EqualsManager>();
        registry.RegisterService<INegateManager, NegateManager>();
        registry.RegisterService<IContainsItemManager, ContainsItemManager>();
        registry.RegisterService<ILessManager, LessManager>();
        registry.RegisterService<IGreaterManager, GreaterManager>();
        registry.RegisterService<IOrManager, OrManager>();
        registry.RegisterService<IAndManager, AndManager>();
        registry.RegisterService<IFieldDynamicManager, FieldDynamicManager>();
        registry.RegisterService<IFormatTextManager, FormatTextManager>();
        registry.RegisterService<IMobileViewManager, MobileViewManager>();
        registry.RegisterService<ITileGroupManager, TileGroupManager>();
        registry.RegisterService<IListManager, ListManager>();
        registry.RegisterService<IFormManager, FormManager>();
        registry.RegisterService<IFieldManager, FieldManager>();
        registry.RegisterService<ITabBarManager, TabBarManager>();
        registry.RegisterService<IWizardManager, WizardManager>();
        registry.RegisterService<IGridManager, GridManager>();
        registry.RegisterService<IMenuManager, MenuManager>();
        registry.RegisterService<IBarChartManager, BarChartManager>();
        registry.RegisterService<IDonutChartManager, DonutChartManager>();
        registry.RegisterService<IImageManager, ImageManager>();
        registry.RegisterService<ITextViewManager, TextViewManager>();
        registry.RegisterService<ITreeViewManager, TreeViewManager>();
        registry.RegisterService<ISchedulerViewManager, SchedulerViewManager>();
        registry.RegisterService<IAccessAttributeManager, AccessAttributeManager>();
    }

    /// <summary>
    /// Assigned in Initialize and read only by SolutionItemRenamed when it rewrites endpoints.
    /// </summary>
    private EndpointUpdater _routeUpdater;

    public void Initialize(
        IMessageBroker messageBroker,
        EndpointUpdater routeUpdater)
    {
        messageBroker.Subscribe<ClassesModifiedMessage>(ClassesModified);
        messageBroker.Subscribe<LanguagesModifiedMessage>(LanguagesModified);
        messageBroker.Subscribe<FileCreatedMessage>(FileCreated);
        messageBroker.Subscribe<SolutionItemMovedMessage>(SolutionItemMoved);
        messageBroker.Subscribe<SolutionItemRenamedMessage>(SolutionItemRenamed);
        messageBroker.Subscribe<SolutionItemRemovedMessage>(SolutionItemRemoved);

        _routeUpdater = routeUpdater;
    }

    /// <summary>
    /// Decides by the removed file's Id suffix, compared case-insensitively against the image
    /// extension list, because the file is no longer in the project.
    /// </summary>
    private void SolutionItemRemoved(SolutionItemRemovedMessage message)
    {
        // Items that are not file assets, and files outside a mobile project, are ignored.
        if (message.SolutionItem is not Core.Entities.SolutionItems.FileAsset file ||
            file.Project is not MobileProject project)
        {
            return;
        }

        bool isResource = Core.Contract.Constants.ImageFileExtensions.Any(e => file.Id.EndsWith(e, StringComparison.OrdinalIgnoreCase));
        if (!isResource)
        {
            return;
        }

        project.IncrementResourcesVersionOnExport = true;
    }

    /// <summary>
    /// Being async void, this handler returns to the broker at the first await, before the endpoint
    /// update has finished.
    /// </summary>
    private async void SolutionItemRenamed(SolutionItemRenamedMessage message)
    {
        if (message.SolutionItem is not Core.Entities.SolutionItems.FileAsset file ||
            file.Project is not MobileProject project)
        {
            return;
        }

        // Both the new Id and OldId are checked, so renaming an image to a non-image extension, or
        // the other way round, still flags resources.
        bool isOldOrNewResource =
            Core.Contract.Constants.ImageFileExtensions.Any(e => file.Id.EndsWith(e, StringComparison.OrdinalIgnoreCase)) ||
            Core.Contract.Constants.ImageFileExtensions.Any(e => message.OldId.EndsWith(e, StringComparison.OrdinalIgnoreCase));
        if (isOldOrNewResource)
        {
            project.IncrementResourcesVersionOnExport = true;
        }

        // Only workflow files go on to the endpoint rewrite; this test uses the file name, while
        // the image test above uses the Id.
        if (!file.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // If a file is renamed, the endpoints pointing to it have to be updated.
        await _routeUpdater.UpdateEndpointsAsync(project, endpoint =>
        {
            // The match is exact and case-sensitive against OldName. For example, if a file is
            // renamed to "Sales.mwf" and an endpoint's WorkflowName equals OldName, it gets
            // WorkflowName "Sales" and keeps its ItemName and PointsToView. Endpoints that do not
            // match are returned unchanged.
            if (endpoint.WorkflowName == message.OldName)
            {
                return new Endpoint
                {
                    WorkflowName = file.NameWithoutExtension,
                    ItemName = endpoint.ItemName,
                    PointsToView = endpoint.PointsToView
                };
            }

            return endpoint;
        });
    }

    private void SolutionItemMoved(SolutionItemMovedMessage message)
    {
        // Image membership is checked against the file's current project, the destination of the
        // move.
        if (message.SolutionItem is not Core.Entities.SolutionItems.FileAsset file ||
            !file.Project.ImageFiles.Contains(file))
        {
            return;
        }

        // A move inside one project leaves both flags untouched. A move between projects flags the
        // source and the destination, each only when it is a mobile project.
        if (message.OldProject != file.Project)
        {
            // Between project movement
            if (message.OldProject is MobileProject oldProject)
            {
                oldProject.IncrementResourcesVersionOnExport = true;
            }

            if (file.Project is MobileProject newProject)
            {
                newProject.IncrementResourcesVersionOnExport = true;
            }
        }
    }

    private void FileCreated(FileCreatedMessage message)
    {
        // Image status comes from the project's ImageFiles collection, not from an extension test,
        // so a new file outside that collection changes nothing.
        if (message.File.Project is not MobileProject project ||
            !project.ImageFiles.Contains(message.File))
        {
            return;
        }

        project.IncrementResourcesVersionOnExport = true;
    }

    private void LanguagesModified(LanguagesModifiedMessage message)
    {
        // A language change is not tied to one project, so every mobile project in the solution is
        // flagged.
        foreach (MobileProject project in message.Solution.Projects.OfType<MobileProject>())
        {
            project.IncrementResourcesVersionOnExport = true;
        }
    }

    private void ClassesModified(ClassesModifiedMessage message)
    {
        // Class changes raise the contract version rather than the resources version, for every
        // mobile project in the solution.
        foreach (MobileProject project in message.Solution.Projects.OfType<MobileProject>())
        {
            project.IncrementContractVersionOnExport = true;
        }
    }
}
