/*
 * Turns entity descriptors into ExternalClass objects in two passes. The first pass builds each
 * class with its attributes, mapping names, reference names, size fields, flags and a derived
 * attribute type. The second links each class to the classes named as its bases. Linking waits
 * until all classes exist, so a base listed after its subclass is still found.
 */
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.InformationService.Contract;
using VellaLio;

namespace solroFen.Studio.InformationService.Caching
{
    /// <summary>
    /// Converts Information Service EntityDescriptors to <see cref="ExternalClass"/>.
    /// </summary>
    public class EntityDescriptorToExternalClassConverter
    {
        /// <summary>
        /// Converts the specified entity descriptors.
        /// </summary>
        /// <param name="entityDescriptors">The entity descriptors.</param>
        /// <returns>The converted <see cref="ExternalClass"/> instances.</returns>
        public IEnumerable<ExternalClass> Convert(IEnumerable<EntityDescriptor> entityDescriptors)
        {
            // Maps each new class to its descriptor's base class names, kept for the second pass.
            var externalClassesByBaseClasses = new Dictionary<ExternalClass, string[]>();
            foreach (var entityDescriptor in entityDescriptors)
            {
                var externalClass = new ExternalClass
                {
                    Name = entityDescriptor.Classname,
                    PrintName = entityDescriptor.Printname
                };

                ConvertEntityDescriptorFlags(externalClass, entityDescriptor);

                foreach (var attributeDescriptor in entityDescriptor.AttributeDescriptors)
                {
                    // Empty foreign entity or foreign key attribute names become null, meaning the
                    // attribute has no reference or back reference; DataSemantic is stored as its
                    // ToString text.
                    var externalAttribute = new ExternalAttribute(externalClass)
                    {
                        Name = attributeDescriptor.Name,
                        PrintName = attributeDescriptor.Printname,
                        ReferenceClassName = attributeDescriptor.FkForeignEntityName == string.Empty
                            ? null 
                            : attributeDescriptor.FkForeignEntityName,
                        BackReferenceName = attributeDescriptor.FkForeignKeyAttributeName == string.Empty 
                            ? null 
                            : attributeDescriptor.FkForeignKeyAttributeName,
                        AttributeType = ConvertAttributeType(attributeDescriptor),
                        Length = attributeDescriptor.Length,
                        Precision = attributeDescriptor.Precision,
                        DataSemantic = attributeDescriptor.DataSemantic.ToString()
                    };

                    ConvertAttributeDescriptorFlags(externalAttribute, attributeDescriptor);

                    externalClass.Attributes.Add(externalAttribute);
                }

                externalClassesByBaseClasses.Add(externalClass, entityDescriptor.BaseClassnames);
            }

            // set base classes
            foreach (var pair in externalClassesByBaseClasses)
            {
                // A base name with no matching class is skipped: for B with base names A and X
                // where only A was converted, B gets only A as a base class.
                foreach (string baseClassName in pair.Value)
                {
                    // Each base name scans every converted class by Name, so linking costs one
                    // full scan per base name.
                    var candidates = externalClassesByBaseClasses.Keys.Where(c => c.Name == baseClassName);

                    // the first candidate found becomes a base class of the current entity
                    if (candidates.FirstOrDefault() is { } baseClass)
                        pair.Key.BaseClasses.Add(baseClass);
                }
            }

            // Copies the classes into a new collection, so the result is not a live view of the
            // dictionary.
            return [.. externalClassesByBaseClasses.Keys];
        }

        private void ConvertEntityDescriptorFlags(ExternalClass externalClass, EntityDescriptor entityDescriptor)
        {
            // The integer flags are cast to the enum so single bits can be tested; bits without a
            // name are carried along and ignored.
            var flags = (EntityDescriptorFlags) entityDescriptor.Flags;

            // Only bit 0 is read: Flags 257 (bits 0 and 8) gives IsInstantiable true, Flags 256
            // gives false.
            externalClass.IsInstantiable = flags.HasFlag(EntityDescriptorFlags.Instanceable);
        }

        private void ConvertAttributeDescriptorFlags(ExternalAttribute externalAttribute, AttributeDescriptor attributeDescriptor)
        {
            var flags = (AttributeDescriptorFlags)attributeDescriptor.Flags;

            // Virtual attributes count as temporary too: Flags 8 (Virtual) gives IsTemporary true,
            // and Flags 144 (Temporary and NullAllowed) sets both properties.
            externalAttribute.IsTemporary = flags.HasFlag(AttributeDescriptorFlags.Temporary) || flags.HasFlag(AttributeDescriptorFlags.Virtual);
            externalAttribute.IsNullable = flags.HasFlag(AttributeDescriptorFlags.NullAllowed);
        }

        /// <summary>
        /// Chooses the type in priority order: default values, then three data semantics, then the
        /// data type, returning at the first match.
        /// </summary>
        private ExternalAttributeType ConvertAttributeType(AttributeDescriptor attributeDescriptor)
        {
            // Any attribute with default values becomes a selection, whatever its data type.
            if (attributeDescriptor.DefaultValues.Length > 0)
                return ExternalAttributeType.Selection;

            // These data semantics name what the stored value stands for, whatever type carries it.
            switch (attributeDescriptor.DataSemantic)
            {
                case AttributeDescriptor.DATASEMANTICVALUE.Boolean:
                    return ExternalAttributeType.Boolean;
                case AttributeDescriptor.DATASEMANTICVALUE.File:
                    return ExternalAttributeType.File;
                case AttributeDescriptor.DATASEMANTICVALUE.DisplayColor:
                    return ExternalAttributeType.DisplayColor;
            }

            // Reached only when there are no default values and the semantic is not Boolean, File
            // or DisplayColor; an Integer with semantic File was already returned as File.
            switch (attributeDescriptor.DataType)
            {
                case AttributeDescriptor.DATATYPEVALUE.Integer:
                    return ExternalAttributeType.Integer;
                case AttributeDescriptor.DATATYPEVALUE.Float:
                    return ExternalAttributeType.Float;
                case AttributeDescriptor.DATATYPEVALUE.String:
                // Clob maps to String just as String does.
                case AttributeDescriptor.DATATYPEVALUE.Clob:
                    return ExternalAttributeType.String;
                // Time values carry date and time (data semantics DateTime_YMDhms and the like).
                case AttributeDescriptor.DATATYPEVALUE.Time:
                    return ExternalAttributeType.DateTime;
                case AttributeDescriptor.DATATYPEVALUE.Date:
                    return ExternalAttributeType.Date;
                // A reference to one entity, by object or by id.
                case AttributeDescriptor.DATATYPEVALUE.Entity:
                case AttributeDescriptor.DATATYPEVALUE.EntityId:
                    return ExternalAttributeType.Entity;
                case AttributeDescriptor.DATATYPEVALUE.EntityList:
                    return ExternalAttributeType.EntityList;
                case AttributeDescriptor.DATATYPEVALUE.Blob:
                    return ExternalAttributeType.Blob;
                // Void and Unknown have no matching type.
                default:
                    return ExternalAttributeType.Other;
            }
        }
    }
}
