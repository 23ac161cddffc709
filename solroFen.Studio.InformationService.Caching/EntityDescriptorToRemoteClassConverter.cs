/*
 * Builds RemoteClass objects, each with its RemoteAttribute list, from entity descriptors, then
 * links every class to its base classes by name. Conversion runs in two passes. The first creates
 * all classes and keeps each one's base class names in a dictionary. The second resolves those
 * names against the created classes, so a base class may come before or after its subclass in the
 * input.
 */
using solroFen.Studio.Core.Entities.Classes;
using VellaLio;

namespace solroFen.Studio.InformationService.Caching;

public class EntityDescriptorToRemoteClassConverter()
{
    public IEnumerable<RemoteClass> Convert(IEnumerable<EntityDescriptor> entityDescriptors)
    {
        var dict = new Dictionary<RemoteClass, string[]>();

        foreach (var entityDescriptor in entityDescriptors)
        {
            var remoteClass = new RemoteClass
            {
                Name = entityDescriptor.Classname,
                PrintName = entityDescriptor.Printname,
            };
            foreach (var attributeDescriptor in entityDescriptor.AttributeDescriptors)
            {
                var remoteAttribute = new RemoteAttribute(remoteClass)
                {
                    Name = attributeDescriptor.Name,
                    PrintName = attributeDescriptor.Printname,
                    ReferenceClassName = attributeDescriptor.FkForeignEntityName == string.Empty ? null : attributeDescriptor.FkForeignEntityName,
                    BackReferenceName = attributeDescriptor.FkForeignKeyAttributeName == string.Empty ? null : attributeDescriptor.FkForeignKeyAttributeName,
                    AttributeType = ConvertAttributeType(attributeDescriptor)
                };
                remoteClass.Attributes.Add(remoteAttribute);
            }

            dict.Add(remoteClass, entityDescriptor.BaseClassnames);
        }

        // Linking waits until every class exists, because a base class may be described later than
        // a class that names it.
        foreach (var c in dict)
        {
            var baseClassNames = c.Value;
            foreach (var baseClassName in baseClassNames)
            {
                // A name that matches no converted class is skipped, so that base is simply left
                // out. When names repeat, the first match wins.
                var baseClass = dict.Keys.FirstOrDefault(c => c.Name == baseClassName);
                if (baseClass is not null)
                {
                    c.Key.BaseClasses.Add(baseClass);
                }
            }
        }

        return dict.Keys.ToArray();
    }

    private RemoteAttributeType ConvertAttributeType(AttributeDescriptor attributeDescriptor)
    {
        // Default values are checked before DataType, so an INTEGER attribute with any default
        // values still maps to Enum.
        if (attributeDescriptor.DefaultValues.Length != 0)
        {
            return RemoteAttributeType.Enum;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.STRING)
        {
            // Only STRING attributes with BLOB semantics become Blob; other STRING attributes
            // become String.
            if (attributeDescriptor.DataSemantic == AttributeDescriptor.DATASEMANTICVALUE.BLOB)
            {
                return RemoteAttributeType.Blob;
            }
            return RemoteAttributeType.String;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.BOOLEAN)
        {
            return RemoteAttributeType.Boolean;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.INTEGER)
        {
            return RemoteAttributeType.Integer;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.DOUBLE)
        {
            // A DOUBLE with DURATION semantics maps to ElapsedSeconds instead of Double.
            if (attributeDescriptor.DataSemantic == AttributeDescriptor.DATASEMANTICVALUE.DURATION)
            {
                return RemoteAttributeType.ElapsedSeconds;
            }
            return RemoteAttributeType.Double;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.DATE)
        {
            return RemoteAttributeType.Date;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.ENTITY)
        {
            return RemoteAttributeType.Reference;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.NUMERICOBJECT)
        {
            return RemoteAttributeType.NumericObject;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.ROLE)
        {
            return RemoteAttributeType.Role;
        }
        else if (attributeDescriptor.DataType == AttributeDescriptor.DATATYPEVALUE.COMPLEXENUM)
        {
            // COMPLEXENUM without default values is treated as a plain String.
            return RemoteAttributeType.String;
        }
        // Any DataType not matched above falls through to Unknown.
        return RemoteAttributeType.Unknown;
    }
}
