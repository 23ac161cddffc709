/*
 * Creates ScanCode items as root items of a workflow at a given position, named after the type,
 * and deletes them through the mobile remover; the class keeps no state besides the two injected
 * services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ScanCodeManager : IScanCodeManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;

    public ScanCodeManager(IWorkflowItemCreator creator,
        IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public ScanCode CreateScanCode(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<ScanCode>(workflow, position, nameof(ScanCode));
    }

    public void DeleteScanCode(ScanCode scanCode)
    {
        _remover.Remove(scanCode);
    }
}
