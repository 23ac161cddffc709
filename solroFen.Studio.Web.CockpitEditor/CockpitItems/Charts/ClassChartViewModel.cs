/*
 * Presents a class chart entity to the cockpit editor as a view model whose Segments list mirrors
 * the entity's segment collection. The constructor subscribes to that collection and builds one
 * segment view model per entity segment through the editor's factory. After that, the change
 * handler replays adds, removes, replaces, moves and resets from the entity onto Segments. The
 * property panel's move, create and remove commands change only the entity collection and rely on
 * that handler to update the view models. Color changes on the entity are re-raised under this
 * view model's Color name.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.Contract.Managers;
using PropertyDefinition = solroFen.Studio.Core.Contract.Selection.PropertyDefinition;
using solroFen.Studio.Web.CockpitEditor.Resources;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    public class ClassChartViewModel : ChartViewModel
    {
        private readonly ICockpitItemManager _itemManager;

        public ClassChartViewModel(CockpitEditorViewModel editor, Entities.ClassChart chart, ICockpitItemManager itemManager)
            : base(editor, chart, itemManager)
        {
            ClassChart = chart;
            _itemManager = itemManager;
            // Subscribed through the weak event manager, so the entity's collection holds no
            // strong reference back to this view model.
            CollectionChangedEventManager.AddHandler(ClassChart.Segments, ClassChart_SegmentsChanged);
            BuildSegments();
        }

        public Entities.ClassChart ClassChart { get; }

        public override string TypeName => Translations.ClassChart;

        public override string Icon => nameof(Studio.Web.CockpitEditor.AppIcons.BarChartIcon);

        public Core.Entities.Color? Color
        {
            get => ClassChart.Color;
            set => ClassChart.Color = value;
        }

        /// <summary>
        /// Segment view models are appended to the base items, so they are enumerated as child
        /// items of the chart.
        /// </summary>
        public override IEnumerable<CockpitItemViewModel> Items => base.Items.Concat(Segments);

        public ObservableCollection<ClassChartSegmentViewModel> Segments { get; } = new();

        private void BuildSegments()
        {
            Segments.Clear();
            foreach (var segment in ClassChart.Segments)
            {
                BuildSegment(segment);
            }
        }

        /// <summary>
        /// Inserts at index when one is given and appends otherwise; with three segments and no
        /// index, the new view model lands at position 3.
        /// </summary>
        private void BuildSegment(Entities.ClassChartSegment segment, int? index = null)
        {
            var itemViewModel = Editor.Factory.CreateClassChartSegment(segment);
            Segments.Insert(index ?? Segments.Count, itemViewModel);
        }

        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            if (e.PropertyName == nameof(ClassChart.Color))
            {
                RaisePropertyChanged(nameof(Color));
            }
        }

        /// <summary>
        /// Reset rebuilds the whole list and Move repositions one entry directly. Any other action
        /// first removes the view models of the old items, then inserts the new ones at
        /// NewStartingIndex. A Replace at index 1 therefore drops the old view model and places the
        /// new one at position 1.
        /// </summary>
        private void ClassChart_SegmentsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                BuildSegments();
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                Segments.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }
            foreach (var segment in e.OldItems?.OfType<Entities.ClassChartSegment>() ?? [])
            {
                var itemViewModel = Segments.FirstOrDefault(s => s.Segment == segment);
                if (itemViewModel != null)
                    Segments.Remove(itemViewModel);
            }
            foreach (var segment in e.NewItems?.OfType<Entities.ClassChartSegment>() ?? [])
            {
                BuildSegment(segment, e.NewStartingIndex);
            }
        }

        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            var properties = base.BuildPropertiesInternal();

            properties.Add(new(nameof(Color), Translations.Color, Translations.ChartColorDescription, nameof(Studio.Web.CockpitEditor.AppIcons.ColorIcon), Translations.General));

            properties.Add(new ListPropertyDefinition(
                nameof(Segments),
                Translations.Segments,
                Translations.ClassChartSegmentsDescription,
                MoveSegment,
                CreateAndSelectSegment,
                RemoveSegment,
                nameof(Studio.Web.CockpitEditor.AppIcons.BarChartSegmentIcon),
                Translations.General)
            {
                Items = new List<PropertyDefinition>()
                { 
                    new(nameof(ClassChartSegmentViewModel.Title), Translations.Title, Translations.SegmentTitleDescription),
                },
            });

            return properties;
        }

        private void CreateAndSelectSegment()
        {
            var created = CreateSegment();
            if (created != null)
            {
                Editor.Select(created);
            }
        }

        /// <summary>
        /// Returns the view model the collection handler built for the newly created segment, or
        /// null when no segment view model matches it.
        /// </summary>
        internal ClassChartSegmentViewModel? CreateSegment()
        {
            var container = _itemManager.CreateClassSegment(ClassChart);
            return Segments.FirstOrDefault(i => i.Segment == container);
        }

        /// <summary>
        /// Moves only the entity; the resulting Move notification reorders Segments to match.
        /// </summary>
        private void MoveSegment(int oldIndex, int newIndex)
        {
            ClassChart.Segments.Move(oldIndex, newIndex);
        }

        /// <summary>
        /// Anything that is not a segment view model is ignored. Removal goes through the entity,
        /// so the handler drops the matching view model.
        /// </summary>
        private void RemoveSegment(object segment)
        {
            if (segment is ClassChartSegmentViewModel segmentViewModel)
                ClassChart.Segments.Remove(segmentViewModel.Segment);
        }
    }
}
