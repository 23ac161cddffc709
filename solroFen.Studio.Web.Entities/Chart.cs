/*
 * Abstract cockpit widget that adds chart buttons and a printable flag; the buttons are appended
 * to the base Items, and their collection changes are routed to Items_CollectionChanged.
 */
using System.Collections.ObjectModel;

namespace solroFen.Studio.Web.Entities
{
    public abstract class Chart : Widget
    {
        public ObservableCollection<ChartButton> Buttons { get; } = [];

        public override IEnumerable<CockpitItem> Items => base.Items.Concat<CockpitItem>(Buttons);

        public Chart(Cockpit cockpit) : base(cockpit)
        {
            Buttons.CollectionChanged += Items_CollectionChanged;
        }

        private bool _isPrintable;

        public bool IsPrintable
        {
            get => _isPrintable;
            set => SetPersistentProperty(ref _isPrintable, value);
        }
    }
}
