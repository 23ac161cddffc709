/*
 * A filter entry naming a filter file for a cockpit item. The item passed in becomes both its
 * fixed Item and its initial Parent, and the filter shares that item's cockpit.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.Entities
{
    public class CockpitFilter : CockpitItem
    {
        public CockpitFilter(CockpitItem parent) : base(parent.Cockpit)
        {
            Item = parent;
            Parent = parent;
        }

        public CockpitItem Item { get; }

        private string _filterFile = string.Empty;

        public string FilterFile
        {
            get => _filterFile;
            set => SetPersistentProperty(ref _filterFile, value);
        }

        public override string Icon => "FilterIcon";

        public override object Clone()
        {
            // The copy refers to the same Item as the source.
            var clone = new CockpitFilter(Item)
            {
                Name = Name,
                FilterFile = FilterFile
            };

            return clone;
        }
    }
}
