/*
 * One solution history entry: its identifier, when it was last opened, and whether it is pinned,
 * which is false unless set.
 */
namespace solroFen.Studio.Core.Contract.Internal.Repositories
{
    public class HistoryItem
    {
        public string Id { get; set; }

        public DateTime LastOpened { get; set; }

        public bool IsPinned { get; set; }

        public HistoryItem(string id, DateTime lastOpened, bool isPinned = false)
        {
            Id = id;
            LastOpened = lastOpened;
            IsPinned = isPinned;
        }
    }
}
