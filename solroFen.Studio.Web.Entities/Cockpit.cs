/*
 * The root of a cockpit document, named after its file without extension, holding an optional
 * teaser and a list of widgets. It propagates its change observer downward. Widgets added to the
 * list receive it, and removed ones lose it if they still carry it. The teaser receives it on
 * assignment and whenever the cockpit's own observer is set. AllItems flattens everything into one
 * list: the teaser first, then each widget followed by its descendants.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities
{
    public class Cockpit : EditorEntity
    {
        public ObservableCollection<Widget> Widgets { get; } = [];
        
        public Cockpit(FileAsset file)
        {
            File = file;
            Name = file.NameWithoutExtension;
            Widgets.CollectionChanged += Widgets_CollectionChanged;
        }
        
        public override string Icon => "CockpitIcon";
        
        public override FileAsset File { get; }

        private string _name = string.Empty;
        private Teaser _teaser;

        public override string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public Teaser Teaser
        {
            get => _teaser;
            set
            {
                // A null teaser is stored but is given no observer.
                if (SetPersistentProperty(ref _teaser, value) && _teaser != null)
                {
                    _teaser.ChangeObserver = ChangeObserver;
                }
            }
        }

        public IEnumerable<CockpitItem> AllItems
        {
            get
            {
                var allItems = new List<CockpitItem>();

                if (Teaser != null)
                {
                    allItems.Add(Teaser);
                }

                foreach (var widget in Widgets)
                {
                    allItems.Add(widget);
                    allItems.AddRange(widget.AllItems);
                }

                return allItems;
            }
        }

        private void Widgets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in (e.NewItems ?? Array.Empty<CockpitItem>()).OfType<CockpitItem>())
            {
                item.ChangeObserver = ChangeObserver;
            }

            foreach (var item in (e.OldItems ?? Array.Empty<CockpitItem>()).OfType<CockpitItem>())
            {
                // An old item that holds a different observer is left untouched. One that still
                // appears in Widgets, as after a move, keeps its observer.
                if (item.ChangeObserver == ChangeObserver && !Widgets.Contains(item as Widget))
                {
                    item.ChangeObserver = null;
                }
            }

            // A Reset carries no item lists, so every remaining widget is given the observer
            // again.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Widgets.ToList().ForEach(i => i.ChangeObserver = ChangeObserver);
            }

            ChangeObserver?.ChangesOccurred(this);
        }

        protected override void OnChangeObserverSet()
        {
            base.OnChangeObserverSet();
            if (Teaser != null)
            {
                Teaser.ChangeObserver = ChangeObserver;
            }
            Widgets.ToList().ForEach(t => t.ChangeObserver = ChangeObserver);
        }
    }
}
