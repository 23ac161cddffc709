/*
 * A tree node that wraps an entity and an icon, showing the entity's ToString text, or an empty
 * string when that is null.
 */
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Referencing
{
    public class ItemViewModel : HierarchyObject<ItemViewModel>
    {
        public Entity Value { get; }
        public string Icon { get; }

        public ItemViewModel(Entity value, string icon)
        {
            Value = value;
            Name = value.ToString() ?? string.Empty;
            Icon = icon;
        }
    }
}
