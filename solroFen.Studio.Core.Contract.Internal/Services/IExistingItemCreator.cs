/*
 * Declares an action that adds an existing item.
 */
namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IExistingItemCreator
    {
        void AddExistingItem();
    }
}
