/*
 * Immutable record of one registration, holding its id, the property type it applies to and its
 * template, used by PropertyTemplateManager for both kinds of lookup.
 */
using System.Windows;

namespace solroFen.Studio.Core.Properties
{
    internal class PropertyTemplateRegistration
    {
        public PropertyTemplateRegistration(string id, Type propertyType, DataTemplate dataTemplate)
        {
            Id = id;
            PropertyType = propertyType;
            DataTemplate = dataTemplate;
        }

        #region Properties

        public string Id { get; }

        public Type PropertyType { get; }

        public DataTemplate DataTemplate { get; }

        #endregion
    }
}
