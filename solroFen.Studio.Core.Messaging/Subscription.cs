/*
 * Holds one registered handler as an untyped delegate for dynamic invocation.
 */
namespace solroFen.Studio.Core.Messaging
{
    internal class Subscription
    {
        public Delegate Handler { get; set; }
        public Subscription(Delegate handler)
        {
            Handler = handler;
        }
    }
}
