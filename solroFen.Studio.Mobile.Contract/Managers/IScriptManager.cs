/*
 * Declares creating and deleting a script item and replacing its code with a given string.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IScriptManager
{
    // Creation and deletion
    Script CreateScript(Workflow workflow, Point position);

    void SetCode(Script script, string value);

    void DeleteScript(Script script);
}
