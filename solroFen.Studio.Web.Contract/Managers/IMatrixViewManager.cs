/*
 * Creates a matrix view at a position in a workflow, and deletes it again.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IMatrixViewManager
{
    MatrixView CreateMatrixView(Workflow workflow, Point position);

    void DeleteMatrixView(MatrixView matrixView);
}
