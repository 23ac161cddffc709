using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

/// <summary>
/// Writes workflow edits to the studio log, each line led by the file of the workflow it
/// concerns, e.g. "[Order.mwf] Moved note 'Note' ...".
/// </summary>
internal class WorkflowLogger : IWorkflowLogger
{
    private readonly ILogger _logger;

    public WorkflowLogger(ILogger logger)
    {
        _logger = logger;
    }

    public void Log(Entities.Workflow.Workflow workflow, string message)
    {
        _logger.Log($"[{workflow.File}] {message}");
    }

    public void Log(WorkflowItem item, string message)
    {
        Log(item.Workflow, message);
    }
}
