/*
 * Message carrying a solution, raised when that solution's classes have been modified.
 */
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Messages
{
    public class ClassesModifiedMessage(Solution solution) : SolutionMessage(solution)
    {
    }
}
