/*
 * An action attached to a cockpit item, defaulting to the Route type. It stores an endpoint,
 * route, action and display modes, an address, a class formula, a list of filters and a list of
 * default values. Filters are child cockpit items routed through the shared
 * Items_CollectionChanged handler. Default values are plain entities with their own handler, which
 * only passes the change observer on. Clone copies every scalar property and clones each filter
 * and default value into the new action.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.Entities
{
    public class CockpitAction : CockpitItem
    {
        public ObservableCollection<DefaultValue> DefaultValues { get; } = [];

        public CockpitAction(Cockpit cockpit) : base(cockpit)
        {
            Filters.CollectionChanged += Items_CollectionChanged;
            // DefaultValues are not part of Items, so they need their own handler and their own
            // pass in OnChangeObserverSet.
            DefaultValues.CollectionChanged += DefaultValues_CollectionChanged;
        }

        public override string Icon => "ActionIcon";

        private Endpoint _endpoint;
        private RouteMode _routeMode;
        private ActionMode _actionMode;
        private DisplayMode _displayMode;
        private ActionType _type = ActionType.Route;
        private string _address = string.Empty;
        private string _classFormula = string.Empty;

        public ActionType Type
        {
            get => _type;
            set => SetPersistentProperty(ref _type, value);
        }
        
        public Endpoint Endpoint
        {
            get => _endpoint;
            set => SetPersistentProperty(ref _endpoint, value);
        }

        public RouteMode RouteMode
        {
            get => _routeMode;
            set => SetPersistentProperty(ref _routeMode, value);
        }
        
        public ActionMode ActionMode
        {
            get => _actionMode;
            set => SetPersistentProperty(ref _actionMode, value);
        }
        
        public string Address
        {
            get => _address;
            set => SetPersistentProperty(ref _address, value);
        }

        public string ClassFormula
        {
            get => _classFormula;
            set => SetPersistentProperty(ref _classFormula, value);
        }
        
        public ObservableCollection<CockpitFilter> Filters { get; } = [];

        public override IEnumerable<CockpitItem> Items => base.Items.Concat<CockpitItem>(Filters);

        public DisplayMode DisplayMode
        {
            get => _displayMode;
            set => SetPersistentProperty(ref _displayMode, value);
        }

        public override object Clone()
        {
            var clone = new CockpitAction(Cockpit)
            {
                Name = Name,
                Type = Type,
                Endpoint = Endpoint,
                RouteMode = RouteMode,
                ActionMode = ActionMode,
                Address = Address,
                ClassFormula = ClassFormula,
                DisplayMode = DisplayMode
            };
            
            // CockpitFilter.Clone keeps the source filter's Item, so each copied filter's Item
            // still points at this action, while adding it to clone.Filters sets its Parent to the
            // clone.
            Filters.ToList().ForEach(f => clone.Filters.Add((CockpitFilter)f.Clone()));
            DefaultValues.ToList().ForEach(d => clone.DefaultValues.Add((DefaultValue)d.Clone()));

            return clone;
        }
        
        private void DefaultValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in (e.OldItems ?? Array.Empty<DefaultValue>()).OfType<DefaultValue>())
            {
                // Old values drop the observer only if they still carry this action's observer, so
                // an observer set elsewhere is left alone.
                if (item.ChangeObserver == ChangeObserver)
                {
                    item.ChangeObserver = null;
                }
            }

            foreach (var item in (e.NewItems ?? Array.Empty<DefaultValue>()).OfType<DefaultValue>())
            {
                item.ChangeObserver = ChangeObserver;
            }

            // Reset is raised without item lists, so all remaining values are given the observer
            // again.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                DefaultValues.ToList().ForEach(d => d.ChangeObserver = ChangeObserver);
            }

            ChangeObserver?.ChangesOccurred(this);
        }
        
        protected override void OnChangeObserverSet()
        {
            base.OnChangeObserverSet();
            // Filters are handled by the base call through Items; default values are not in Items,
            // so they are updated here.
            DefaultValues.ToList().ForEach(d => d.ChangeObserver = ChangeObserver);
        }
    }
}
