/*
 * Pairs a parsed window placement with the matching screen so both can be applied together once
 * validation has passed.
 */
using WpfScreenHelper;

namespace solroFen.Studio.Core.Shell.Windowing
{
    internal class PlacementLoadResult
    {
        public PlacementLoadResult(WindowPlacement placement, Screen screen)
        {
            Placement = placement;
            Screen = screen;
        }

        public WindowPlacement Placement { get; }

        public Screen Screen { get; }
    }
}
