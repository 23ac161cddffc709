/*
 * Routes messages to handlers in memory. Subscribe files each handler under its generic message
 * type. Raise finds that list by the message's runtime type and invokes each handler in
 * subscription order, logging handler exceptions instead of rethrowing them.
 */
using System.Reflection;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Messaging
{
    public class MessageBroker : IMessageBroker
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Keyed by exact type, so a handler subscribed for a base class or interface is not called
        /// for a derived message.
        /// </summary>
        private readonly Dictionary<Type, List<Subscription>> _subscriptions;

        public MessageBroker(ILogger logger)
        {
            _logger = logger;
            _subscriptions = new Dictionary<Type, List<Subscription>>();
        }
        public void Subscribe<TMessage>(Action<TMessage> handler)
        {
            var subscription = new Subscription(handler);
            AddSubscription<TMessage>(subscription);
        }
        private void AddSubscription<TMessage>(Subscription subscription)
        {
            var messageType = typeof(TMessage);
            if (!_subscriptions.ContainsKey(messageType))
            {
                _subscriptions[messageType] = new List<Subscription>();
            }
            // Delegate equality compares target and method, so subscribing the same method on the
            // same instance twice for one message type throws.
            if (_subscriptions[messageType].Any(s => s.Handler == subscription.Handler))
            {
                throw new DuplicatedHandlerException("Handler was already registered");
            }
            _subscriptions[messageType].Add(subscription);
        }

        public void Raise(object message)
        {
            var messageType = message.GetType();
            if (!_subscriptions.ContainsKey(messageType) || _subscriptions[messageType].Count <= 0)
            {
                //No exception is thrown since we could raise messages, even if no one is listening
                return;
            }
            foreach (var subscription in _subscriptions[messageType])
            {
                RaiseForSubscription(message, subscription);
            }
        }
        void RaiseForSubscription(object message, Subscription subscription)
        {
            try
            {
                // DynamicInvoke wraps any exception from the handler in TargetInvocationException;
                // catching it here lets the foreach move on to the next subscriber.
                subscription.Handler.DynamicInvoke(message);
            }
            catch (TargetInvocationException ex)
            {
                if (ex.InnerException != null)
                {
                    _logger.LogException(ex.InnerException, "An unhandled exception was thrown.");
                }
            }
        }
    }
}
