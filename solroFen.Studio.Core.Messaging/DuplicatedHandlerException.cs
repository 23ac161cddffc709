namespace solroFen.Studio.Core.Messaging
{
    /// <summary>
    /// Thrown when a handler is subscribed a second time to the same message type.
    /// </summary>
    public class DuplicatedHandlerException : Exception
    {
        public DuplicatedHandlerException(string message) : base(message)
        {
        }
    }
}
