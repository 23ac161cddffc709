/*
 * A chart button that owns one CockpitAction and exposes that action's endpoint, route mode and
 * default values as its own. The constructor creates a default action parented to the button.
 * Assigning a new Action hands it the current change observer and reparents it, and
 * OnChangeObserverSet pushes any later observer down to the action. Clone copies the name, icon
 * and class and deep-copies the action.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities
{
    public class ChartButton : CockpitItem, IRouteOwner, ICockpitActivator
    {
        private readonly Chart _chart;

        public ChartButton(Chart chart) : base(chart.Cockpit)
        {
            _chart = chart;
            _action = new CockpitAction(chart.Cockpit) {Parent = this};
        }

        private FontAwesomeIcon _buttonIcon;
        private ButtonClass _class;
        private CockpitAction _action;

        public override string Icon => "ButtonIcon";

        public FontAwesomeIcon ButtonIcon
        {
            get => _buttonIcon;
            set => SetPersistentProperty(ref _buttonIcon, value);
        }

        public ButtonClass Class
        {
            get => _class;
            set => SetPersistentProperty(ref _class, value);
        }

        public CockpitAction Action
        {
            get => _action;
            set
            {
                // The observer and parent are reassigned only when SetPersistentProperty returns
                // true.
                if (SetPersistentProperty(ref _action, value))
                {
                    value.ChangeObserver = ChangeObserver;
                    value.Parent = this;
                }
            }
        }

        /// <summary>
        /// These three members read through Action, so they always reflect whichever action is
        /// currently assigned.
        /// </summary>
        public Endpoint Endpoint => Action.Endpoint;

        public RouteMode RouteMode => Action.RouteMode;

        public ObservableCollection<DefaultValue> DefaultValues => Action.DefaultValues;

        protected override void OnChangeObserverSet()
        {
            base.OnChangeObserverSet();
            Action.ChangeObserver = ChangeObserver;
        }

        public override object Clone()
        {
            // The clone stays tied to the same chart as the source.
            var clone = new ChartButton(_chart)
            {
                Name = Name,
                ButtonIcon = ButtonIcon,
                Class = Class,
                Action = (CockpitAction)Action.Clone()
            };

            return clone;
        }
    }
}
