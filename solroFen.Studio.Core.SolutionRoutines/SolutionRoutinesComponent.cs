/*
 * Registers the solution routines with the service registry, mostly by binding a contract to the
 * routine that implements it. The create, move, rename and remove item routines are registered
 * under their own class types, without a contract. SolutionItemManager is registered last and
 * takes those four classes, plus the ISolutionItemFinder bound above them, as its constructor
 * arguments.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

/// <summary>
/// Registers the solution routines; several of them are internal to this assembly.
/// </summary>
public class SolutionRoutinesComponent : IComponent, IServiceContributor
{
	/// <summary>
	/// The component name is its namespace. Type.Namespace can be null, and an empty string is
	/// returned then.
	/// </summary>
	public string Name => typeof(SolutionRoutinesComponent).Namespace ?? string.Empty;

	public void RegisterServices(IServiceRegistry registry)
	{
		registry.RegisterService<ISolutionOpener, OpenSolutionRoutine>();
		registry.RegisterService<ISolutionCloser, CloseSolutionRoutine>();
		registry.RegisterService<IExitRoutine, ExitRoutine>();
		registry.RegisterService<ISolutionSaver, SaveSolutionRoutine>();
		registry.RegisterService<IEditorSaver, SaveEditorRoutine>();
		registry.RegisterService<IModifiedEditorsSaver, SaveModifiedEditorsRoutine>();
		registry.RegisterService<ISolutionCleaner, CleanSolutionRoutine>();
		registry.RegisterService<IFileOpener, OpenFileRoutine>();
		registry.RegisterService<IDocumentOpener, OpenDocumentRoutine>();
		registry.RegisterService<IDocumentCloser, CloseDocumentRoutine>();
		registry.RegisterService<IProjectCreator, CreateProjectRoutine>();
		registry.RegisterService<IExistingItemCreator, AddExistingItemRoutine>();
		registry.RegisterService<IExportPathChanger, ChangeExportPathRoutine>();
		registry.RegisterService<IExporter, ExportRoutine>();
		registry.RegisterService<IImporter, ImportRoutine>();
		registry.RegisterService<IProjectMigrator, MigrateProjectRoutine>();
		registry.RegisterService<ISolutionItemFinder, FindSolutionItemRoutine>();
		// These four are registered by concrete type because SolutionItemManager's constructor
		// asks for these classes, not for contracts.
		registry.RegisterService<CreateSolutionItemRoutine>();
		registry.RegisterService<MoveSolutionItemRoutine>();
		registry.RegisterService<RenameSolutionItemRoutine>();
		registry.RegisterService<RemoveSolutionItemRoutine>();
		// The manager is the only public entry point for the four item routines above.
		registry.RegisterService<ISolutionItemManager, SolutionItemManager>();
	}
}
