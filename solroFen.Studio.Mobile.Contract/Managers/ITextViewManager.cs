/*
 * Declares only creating a text view item at a point on a workflow canvas and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ITextViewManager
{
    // Creation and deletion
    TextView CreateTextView(Workflow workflow, Point position);
    void DeleteTextView(TextView textView);
}
