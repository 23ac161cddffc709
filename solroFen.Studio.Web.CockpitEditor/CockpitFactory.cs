/*
 * Builds editor view models for cockpit entities by resolving them from the application kernel,
 * passing the owning editor view model and the entity as arguments. CreateWidget picks one of four
 * private creators by the widget's runtime type. The internal creators for buttons, teasers, tiles
 * and chart segments are called directly. Endpoint references get their selection callback from a
 * kernel-resolved EndpointSelector. The factory keeps no state beyond the editor and kernel given
 * at construction.
 */
using System;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Button;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Teaser;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Tiles;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor
{
    public class CockpitFactory
    {
        private readonly CockpitEditorViewModel _editor;
        private readonly IApplicationKernel _kernel;


        public CockpitFactory(CockpitEditorViewModel editor, IApplicationKernel kernel)
        {
            _editor = editor;
            _kernel = kernel;
        }

        /// <summary>
        /// Dispatches on the runtime type of the widget, so a widget of any type not matched here,
        /// a teaser for example, yields null rather than an exception.
        /// </summary>
        internal WidgetViewModel CreateWidget(Widget widget)
        {
            switch (widget)
            {
                case TileGroup tileGroup:
                    return CreateTileGroup(tileGroup);
                case ClassChart classChart:
                    return CreateClassChart(classChart);
                case DonutChart donutChart:
                    return CreateDonutChart(donutChart);
                case NumericValueChart numericValueChart:
                    return CreateNumericValueChart(numericValueChart);
                default:
                    return null;
            }
        }

        internal TranslatableTextViewModel CreateTranslatableText(CockpitItem item)
        {
            // Resolved with the solution of the item's web project as argument, so the view model
            // is tied to that solution; its text starts out as the item's name.
            var viewModel = _kernel.Resolve<TranslatableTextViewModel>(item.WebProject.Solution);
            viewModel.Text = item.Name;

            return viewModel;
        }

        internal Reference<Endpoint> CreateEndpointReference(WebProject project, Endpoint route, Predicate<Core.Entities.Entity> filter = null)
        {
            // Substitutes a filter that accepts every entity when none is given, so the selector
            // never receives a null predicate.
            filter = filter ?? (i => true);
            var selector = _kernel.Resolve<EndpointSelector>(project, filter);
            // The reference starts out pointing at the given route and uses the selector's
            // SelectEndpoint method as its way of choosing another endpoint.
            return new Reference<Endpoint>(selector.SelectEndpoint)
            {
                ReferencedItem = route
            };
        }

        /// <summary>
        /// Like every creator here, hands the kernel the editor first and the entity second, so
        /// each resolved view model knows the editor that owns it.
        /// </summary>
        internal ButtonViewModel CreateButton(ChartButton button)
        {
            return _kernel.Resolve<ButtonViewModel>(_editor, button);
        }


        internal TeaserViewModel CreateTeaser(Teaser teaser)
        {
            return _kernel.Resolve<TeaserViewModel>(_editor, teaser);
        }

        private TileGroupViewModel CreateTileGroup(TileGroup tileGroup)
        {
            return _kernel.Resolve<TileGroupViewModel>(_editor, tileGroup);
        }


        internal TileViewModel CreateTile(Tile tile)
        {
            return _kernel.Resolve<TileViewModel>(_editor, tile);
        }

        private ClassChartViewModel CreateClassChart(ClassChart classChart)
        {
            return _kernel.Resolve<ClassChartViewModel>(_editor, classChart);
        }

        internal ClassChartSegmentViewModel CreateClassChartSegment(ClassChartSegment segment)
        {
            return _kernel.Resolve<ClassChartSegmentViewModel>(_editor, segment);
        }

        private DonutChartViewModel CreateDonutChart(DonutChart donutChart)
        {
            return _kernel.Resolve<DonutChartViewModel>(_editor, donutChart);
        }

        internal DonutChartSegmentViewModel CreateDonutSegment(DonutSegment segment)
        {
            return _kernel.Resolve<DonutChartSegmentViewModel>(_editor, segment);
        }

        private NumericValueChartViewModel CreateNumericValueChart(NumericValueChart numericValueChart)
        {
            return _kernel.Resolve<NumericValueChartViewModel>(_editor, numericValueChart);
        }
    }
}
