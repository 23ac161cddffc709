using System;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Interface for classes that allow to propagate messages between parts of the program.
    /// </summary>
    public interface IMessageBroker
    {
        /// <summary>
        /// Subscribes to a message sent to the broker.
        /// </summary>
        /// <typeparam name="TMessage">The type of the subscribed message.</typeparam>
        /// <param name="handler">The action to execute every time the message is sent.</param>
        void Subscribe<TMessage>(Action<TMessage> handler);

        /// <summary>
        /// Raises a message that will be forwarded to every subscriber.
        /// </summary>
        /// <param name="message">The message to forward.</param>
        void Raise(object message);
    }
}
