/*
 * Message carrying the progress value of a class fetch.
 */
namespace solroFen.Studio.Core.Contract.Internal.Messages
{
    public class FetchClassesProgressMessage(double progress)
    {
        public double Progress { get;  } = progress;
    }
}
