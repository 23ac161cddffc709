/*
 * Converts a default value between stored DefaultValueData and the DefaultValue entity. On load,
 * the attribute and reference attribute are resolved against the given solution through
 * AttributeParser, and the value is copied unchanged. On save, both attributes are written back
 * through SaveSimpleAttribute.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class DefaultValueParser
    {
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();

        public DefaultValueParser()
        {
        }

        internal DefaultValue LoadDefaultValue(DefaultValueData defaultValueData, Solution solution)
        {
            var domainAttribute = _attributeParser.LoadDomainAttribute(solution,defaultValueData.Attribute);
            return new DefaultValue
            {
                Attribute = domainAttribute,
                ReferenceAttribute = _attributeParser.LoadDomainAttribute(solution,defaultValueData.ReferenceAttribute),
                Value = defaultValueData.Value
            };
        }

        internal DefaultValueData SaveDefaultValue(DefaultValue defaultValue)
        {
            // When SaveSimpleAttribute yields null, an empty string is stored instead, so both
            // attribute fields are never null. An empty string is also not dropped by the
            // null-ignoring JSON settings.
            return new DefaultValueData
            {
                Attribute = _attributeParser.SaveSimpleAttribute(defaultValue.Attribute) ?? string.Empty,
                ReferenceAttribute = _attributeParser.SaveSimpleAttribute(defaultValue.ReferenceAttribute) ?? string.Empty,
                Value = defaultValue.Value
            };
        }
    }
}
