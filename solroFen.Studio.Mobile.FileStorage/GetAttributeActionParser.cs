/*
 * Loads a stored get-attribute action into an AccessAttribute on the given workflow. It copies the
 * id, name, position and size, and resolves the class against the workflow's solution. The single
 * stored attribute reference is wrapped in a ComplexAttribute holding just that one domain
 * attribute. Custom properties are applied last, once the action is fully built. Only a load
 * direction exists here, so nothing writes this data shape back out.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using System;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

[Obsolete(
    $"This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class {nameof(AccessAttributeParser)} instead.")]
internal class GetAttributeActionParser
{
    private readonly ClassParser _classParser = new ClassParser();
    private readonly AttributeParser _attributeParser = new AttributeParser();
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

    internal AccessAttribute LoadAction(GetAttributeActionData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var action = new AccessAttribute(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
            Class = _classParser.LoadClass(actionData.Class, workflow.Solution),
        };

        var domainAttribute = _attributeParser.LoadDomainAttribute(workflow.Solution, actionData.Attribute, null);
        // When the stored reference resolves to nothing, Attribute is left at whatever the
        // AccessAttribute constructor gave it rather than set to an empty ComplexAttribute.
        if (domainAttribute != null)
        {
            action.Attribute = new ComplexAttribute()
            {
                Attributes = [domainAttribute]
            };
        }

        _customPropertiesParser.LoadCustomProperties(action, actionData);
        return action;
    }
}
