/*
 * Reads the older add-file action record into an AddFile entity bound to a workflow. The attribute
 * marks the class obsolete as a compiler warning, not an error. It only loads, while AddFileParser
 * in this namespace both loads and saves the same AddFile entity type.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

[Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class AddFileParser instead.", false)]
internal class AddFileActionParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal AddFile LoadAction(AddFileActionData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var addFile = new AddFile(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size
        };
        _customPropertiesParser.LoadCustomProperties(addFile, actionData);

        return addFile;
    }
}
