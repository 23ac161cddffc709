/*
 * Declares only the creation of a scan code item at a workflow canvas point and its deletion.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IScanCodeManager
{
    ScanCode CreateScanCode(Workflow workflow, Point position);

    void DeleteScanCode(ScanCode scanCode);
}
