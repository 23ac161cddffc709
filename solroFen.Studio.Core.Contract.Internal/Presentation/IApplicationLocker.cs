namespace solroFen.Studio.Core.Contract.Internal.Presentation
{
    /// <summary>
    /// Represents an application locker.
    /// </summary>
    public interface IApplicationLocker
    {
        /// <summary>
        /// Locks the application.
        /// </summary>
        void LockApplication();
    }
}
