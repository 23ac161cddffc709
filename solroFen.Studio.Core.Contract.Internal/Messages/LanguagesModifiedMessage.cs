/*
 * Message carrying a solution, raised when that solution's languages have been modified.
 */
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Messages
{
    public class LanguagesModifiedMessage(Solution solution) : SolutionMessage(solution)
    {
    }
}
