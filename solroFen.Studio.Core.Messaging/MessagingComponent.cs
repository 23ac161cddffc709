/*
 * Contributes the message broker to the service registry, binding IMessageBroker to MessageBroker.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Messaging
{
    public class MessagingComponent : IComponent, IServiceContributor
    {
        /// <summary>
        /// Reports the namespace string, or empty if it has none.
        /// </summary>
        public string Name => typeof(MessagingComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IMessageBroker, MessageBroker>();
        }
    }
}
