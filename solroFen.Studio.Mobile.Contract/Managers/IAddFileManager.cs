/*
 * Defines creating an AddFile item in a workflow at a position and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IAddFileManager
{
    AddFile? CreateAddFile(Workflow? workflow, Point position);
    void DeleteAddFile(AddFile? addFile);
}
