/*
 * Adds default values to a route owner's DefaultValues collection and removes them from it,
 * logging each change with a readable form of the owner's runtime type. Neither operation
 * registers an undo unit.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class DefaultValueManager : IDefaultValueManager
    {
        private readonly ITypeToNaturalLanguageConverter _typeConverter;
        private readonly ILogger _logger;

        public DefaultValueManager(
            ITypeToNaturalLanguageConverter typeConverter, 
            ILogger logger)
        {
            _typeConverter = typeConverter;
            _logger = logger;
        }

        public DefaultValue Create(IRouteOwner parent)
        {
            // The converted type name is used only in the log message.
            var text = _typeConverter.Convert(parent.GetType());

            var defaultValue = new DefaultValue();
            parent.DefaultValues.Add(defaultValue);

            _logger.Log($"Created new default value for {text} '{parent}'.");

            return defaultValue;
        }

        public void Remove(DefaultValue defaultValue, IRouteOwner parent)
        {
            var text = _typeConverter.Convert(parent.GetType());

            // The result of Remove is ignored, so the removal is logged whether or not the value
            // was in the list.
            parent.DefaultValues.Remove(defaultValue);

            _logger.Log($"Removed default value '{defaultValue}' from {text} '{parent}'.");
        }
    }
}
