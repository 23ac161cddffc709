/*
 * Abstract base for cockpit elements, giving each one a cockpit, an optional parent, child Items
 * and cloning. Setting a parent also adopts that parent's cockpit. Items_CollectionChanged is the
 * shared handler that subclasses attach to their child collections. It moves the change observer
 * from removed to added children, makes this item their parent and reports the change.
 * OnChangeObserverSet pushes a newly set observer to all direct children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities
{
    public abstract class CockpitItem : EditorEntity, ICloneable
    {
        private Cockpit _cockpit;
        private CockpitItem _parent;

        public abstract object Clone();

        protected CockpitItem(Cockpit cockpit) => _cockpit = cockpit;

        public CockpitItem Parent
        {
            get => _parent;
            set
            {
                if (!SetProperty(ref _parent, value))
                    return;

                // Clearing the parent to null leaves the current Cockpit unchanged.
                if (_parent != null)
                    Cockpit = _parent.Cockpit;
            }
        }

        public Cockpit Cockpit { get => _cockpit; set => SetProperty(ref _cockpit, value); }

        public override FileAsset File => Cockpit.File;

        public WebProject WebProject => (WebProject)Project;

        public virtual IEnumerable<CockpitItem> Items => Array.Empty<CockpitItem>();

        /// <summary>
        /// AllItems flattens Items recursively through each child's Items; for a leaf, the base
        /// Items is empty, so the result is an empty sequence.
        /// </summary>
        public IEnumerable<CockpitItem> AllItems => Items.Flatten(i => i.Items);

        protected void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in (e.OldItems ?? Array.Empty<CockpitItem>()).OfType<CockpitItem>())
            {
                if (item.ChangeObserver == ChangeObserver)
                    item.ChangeObserver = null;
            }

            foreach (var item in (e.NewItems ?? Array.Empty<CockpitItem>()).OfType<CockpitItem>())
            {
                item.ChangeObserver = ChangeObserver;
                item.Parent = this;
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
            }

            ChangeObserver?.ChangesOccurred(this);
        }

        protected override void OnChangeObserverSet()
        {
            base.OnChangeObserverSet();
            Items.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
        }
    }
}
