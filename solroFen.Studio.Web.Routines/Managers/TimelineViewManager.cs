/*
 * Creates timeline views as root workflow items at a given position and deletes them, passing both
 * operations to the shared item creator and remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class TimelineViewManager : ITimelineViewManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemRemover _remover;

	public TimelineViewManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover)
	{
		_creator = creator;
		_remover = remover;
	}

	public TimelineView CreateTimelineView(Workflow workflow, Point position)
	{
		// "Timeline" is the base name passed to the creator for the new root item.
		return _creator.CreateRootItem<TimelineView>(workflow, position, "Timeline");
	}

	public void DeleteTimelineView(TimelineView timelineView)
	{
		_remover.Remove(timelineView);
	}
}
