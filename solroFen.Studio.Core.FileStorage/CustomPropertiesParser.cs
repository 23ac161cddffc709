/*
 * Converts custom properties between entities and their stored data, mapping each type to a short
 * name and back through two fixed dictionaries. In both directions, a property whose type or type
 * name has no entry is dropped without notice, and its value is passed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Core.FileStorage
{
    public class CustomPropertiesParser
    {
        public void LoadCustomProperties(ExtensibleEntity entity, EntityData entityData)
        {
            // Null data means there is nothing to load. New entries are appended to the entity's
            // existing list, not put in its place.
            if (entityData.CustomProperties == null) return;

            foreach (CustomPropertyData customPropertyData in entityData.CustomProperties)
            {
                // The lookup is case-sensitive, so "String" is not found and that property is
                // skipped.
                if (TypeNameToTypeMapping.TryGetValue(customPropertyData.Type, out Type type))
                {
                    CustomProperty customProperty = new CustomProperty(customPropertyData.Name, type, customPropertyData.Value);
                    entity.CustomProperties.Add(customProperty);   
                }
            }
        }

        public void SaveCustomProperties(ExtensibleEntity entity, EntityData entityData)
        {
            // With no properties, entityData.CustomProperties is left untouched instead of being
            // set to an empty list. Otherwise it is replaced by a new list.
            if (!entity.CustomProperties.Any())
                return;

            entityData.CustomProperties = new List<CustomPropertyData>();
            foreach (CustomProperty customProperty in entity.CustomProperties)
            {
                if (TypeToTypeNameMapping.TryGetValue(customProperty.Type, out string typeName))
                {
                    CustomPropertyData customPropertyData = new CustomPropertyData
                    {
                        Name = customProperty.Name,
                        Value = customProperty.Value,
                        Type = typeName
                    };

                    entityData.CustomProperties.Add(customPropertyData);    
                }
            }
        }

        /// <summary>
        /// The two maps are inverses of each other, with six entries each. A type added to one
        /// needs the matching entry in the other, or that property is lost on the way back.
        /// </summary>
        private Dictionary<string, Type> TypeNameToTypeMapping { get; } = new Dictionary<string, Type>
        {
            {"string", typeof(string)},
            {"bool", typeof(bool)},
            {"int", typeof(int)},
            {"double", typeof(double)},
            {"array", typeof(object[])},
            {"object", typeof(object)}
        };

        private Dictionary<Type, string> TypeToTypeNameMapping { get; } = new Dictionary<Type, string>
        {
            {typeof(string), "string"},
            {typeof(bool), "bool"},
            {typeof(int), "int"},
            {typeof(double), "double"},
            {typeof(object[]), "array"},
            {typeof(object), "object"}
        };
    }
}
