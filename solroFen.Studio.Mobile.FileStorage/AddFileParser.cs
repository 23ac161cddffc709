/*
 * Converts AddFile workflow actions to and from AddFileData. Id, name, position and size are
 * copied, and custom properties are round-tripped through the shared parser.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class AddFileParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal AddFile LoadAction(AddFileData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var addFile = new AddFile(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size
        };
        // Custom properties go onto the instance after its core fields are set, and the parser
        // fills that existing object.
        _customPropertiesParser.LoadCustomProperties(addFile, actionData);

        return addFile;
    }

    /// <summary>
    /// An AddFile loaded by either parser in this namespace can be written here, since both build
    /// the same entity type.
    /// </summary>
    internal AddFileData SaveAction(AddFile action)
    {
        var addFileActionData = new AddFileData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size
        };
        _customPropertiesParser.SaveCustomProperties(action, addFileActionData);

        return addFileActionData;
    }
}
