/*
 * Creates and deletes matrix views in a workflow by handing each call to the shared workflow item
 * creator and remover. The class holds no state of its own beyond these two injected services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class MatrixViewManager : IMatrixViewManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemRemover _remover;

    public MatrixViewManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public MatrixView CreateMatrixView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        // The view is made as a root item of the given workflow at the given position, with the
        // fixed string "MatrixView" as the third argument.
        return _creator.CreateRootItem<MatrixView>(workflow, position, "MatrixView");
    }

    public void DeleteMatrixView(MatrixView matrixView)
    {
        _remover.Remove(matrixView);
    }
}
