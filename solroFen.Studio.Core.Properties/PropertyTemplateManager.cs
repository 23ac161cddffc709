/*
 * Registry of data templates keyed by id, each tied to a property type; templates are looked up
 * either by id or by the first registration whose type the requested type can be assigned to.
 */
using System.Windows;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.Properties
{
    internal class PropertyTemplateManager : IPropertyTemplateRegistry, IPropertyTemplateManager
    {
        #region Fields

        private readonly Dictionary<string, PropertyTemplateRegistration> _registry = new();

        #endregion

        #region Implementation of IPropertyTemplateRegistry

        public void RegisterPropertyTemplate<T>(string id, object dataTemplate)
        {
            // Objects that are not a DataTemplate are ignored without any error.
            if (dataTemplate is not DataTemplate template)
            {
                return;
            }

            // Registering an existing id replaces the earlier registration.
            _registry[id] = new PropertyTemplateRegistration(id, typeof(T), template);
        }

        public void UnregisterPropertyTemplate(string id)
        {
            _registry.Remove(id);
        }

        #endregion

        #region Implementation of IPropertyTemplateManager

        public DataTemplate? GetTemplate(Type type)
        {
            // Takes the first fitting entry in dictionary enumeration order, so when several
            // registered types fit, for example a base type and object, the winner depends on that
            // order rather than on the closest type.
            var registration = _registry.Values.FirstOrDefault(r => type.IsAssignableTo(r.PropertyType));
            if (registration is not null)
            {
                return registration.DataTemplate;
            }

            return null;
        }

        public DataTemplate? GetTemplate(string templateId)
        {
            if (_registry.TryGetValue(templateId, out var registration))
            {
                return registration.DataTemplate;
            }

            return null;
        }

        #endregion
    }
}
