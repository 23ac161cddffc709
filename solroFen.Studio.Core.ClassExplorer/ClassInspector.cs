/*
 * Handles deletion from the class explorer. Deletion is always allowed, and Delete ignores its
 * argument and starts the explorer's own DeleteAsync on its current selection without awaiting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Core.ClassExplorer;

public class ClassInspector : Inspector
{
    private ClassExplorerViewModel _classExplorer;

    public ClassInspector(ClassExplorerViewModel classExplorer)
    {
        _classExplorer = classExplorer;
    }

    protected override bool CanDelete(IEnumerable<IInspectable> inspectables)
    {
        return true;
    }

    protected override void Delete(IEnumerable<IInspectable> inspectables)
    {
        _classExplorer.DeleteAsync().FireAndForget();
    }
}
