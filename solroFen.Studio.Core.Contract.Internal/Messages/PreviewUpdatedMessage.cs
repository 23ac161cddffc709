/*
 * Message naming the class whose preview has been updated.
 */
namespace solroFen.Studio.Core.Contract.Internal.Messages
{
    public class PreviewUpdatedMessage(string className)
    {
        public string ClassName { get;  } = className;
    }
}
