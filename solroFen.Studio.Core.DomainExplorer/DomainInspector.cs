/*
 * Sends the inspector's delete action to the explorer. DeleteAsync deletes the explorer's current
 * selection rather than the inspectables passed in.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Core.DomainExplorer;

public class DomainInspector : Inspector
{
  private readonly DomainExplorerViewModel ClassExplorer;

  public DomainInspector(DomainExplorerViewModel classExplorer)
  {
    ClassExplorer = classExplorer;
  }

  protected override bool CanDelete(IEnumerable<IInspectable> inspectables)
  {
    return true;
  }

  protected override void Delete(IEnumerable<IInspectable> inspectables)
  {
    // Runs fire-and-forget, so this override returns before the removals finish.
    ClassExplorer.DeleteAsync().FireAndForget();
  }
}
