/*
 * Converts access-attribute workflow actions between their stored data form and the in-memory
 * entity, in both directions. Loading builds the entity, resolves its class and attribute against
 * the workflow's solution, then applies custom properties. Saving copies the same fields back and
 * hands custom properties to the shared parser.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class AccessAttributeParser
{
    private readonly ClassParser _classParser = new();
    private readonly AttributeParser _attributeParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal AccessAttribute LoadAction(AccessAttributeData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var accessAttribute = new AccessAttribute(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
            Class = _classParser.LoadClass(actionData.Class, workflow.Solution)
        };
        var singleAttribute = _attributeParser.LoadDomainAttribute(workflow.Solution, actionData.Attribute);
        // A stored single domain attribute takes precedence. When it resolves, it is wrapped as a
        // one-element ComplexAttribute, so the entity always holds the complex form. Only when it
        // resolves to null is the stored complex attribute loaded instead.
        if (singleAttribute != null)
        {
            accessAttribute.Attribute = new ComplexAttribute
            {
                Attributes = new[]
                {
                    singleAttribute
                }
            };
        }
        else
        {
            accessAttribute.Attribute = _attributeParser.LoadComplexAttribute(actionData.ComplexAttribute, workflow.Solution);
        }
        _customPropertiesParser.LoadCustomProperties(accessAttribute, actionData);

        return accessAttribute;
    }

    internal AccessAttributeData SaveAction(AccessAttribute action)
    {
        // Only the complex form is written, so an action loaded from a single attribute is saved
        // back as its one-element complex attribute.
        var accessAttributeData = new AccessAttributeData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size,
            Class = _classParser.SaveClass(action.Class),
            ComplexAttribute = _attributeParser.SaveComplexAttribute(action.Attribute)
        };
        _customPropertiesParser.SaveCustomProperties(action, accessAttributeData);

        return accessAttributeData;
    }
}
