/*
 * Saves a window's placement as a JSON string and restores it from one. SavePlacement records the
 * position relative to the current screen's origin and multiplies position and size by that
 * screen's scale factor, then adds the window state and screen device name. LoadPlacement parses
 * the string and requires that the named screen still exists, that the size is nonzero and that
 * the rectangle overlaps some screen's working area. It then positions the window. If the input is
 * empty, cannot be parsed or fails any check, the window is centered at 900 by 600 instead.
 */
using solroFen.Studio.Core.Contract.Services;
using System;
using System.Linq;
using System.Text.Json;
using System.Windows;
using WpfScreenHelper;

namespace solroFen.Studio.Core.Shell.Windowing
{
    public class WindowPlacementSerializer
    {
        private readonly ILogger _logger;

        public WindowPlacementSerializer(ILogger logger)
        {
            _logger = logger;
        }

        public void LoadPlacement(Window window, string serializedPlacement)
        {
            var loadResult = TryLoadPlacement(window, serializedPlacement);

            if (loadResult != null)
            {
                ApplyPlacement(window, loadResult.Placement, loadResult.Screen);
            }
        }

        private PlacementLoadResult TryLoadPlacement(Window window, string serializedPlacement)
        {
            // Empty or whitespace input skips parsing entirely and falls back to defaults without
            // logging anything.
            if (string.IsNullOrWhiteSpace(serializedPlacement))
            {
                InitializeDefaultValues(window);
                return null;
            }

            WindowPlacement placement = null;
            try
            {
                placement = JsonSerializer.Deserialize<WindowPlacement>(serializedPlacement);
            }
            catch (Exception ex)
            {
                // A parse failure is logged and leaves placement null, so the check below falls
                // back to the defaults.
                _logger.LogException(ex, "The start window could not be placed at the previous position.");
            }

            // The device name must match a currently present screen; if that screen is gone,
            // screen stays null and defaults are used.
            var screen = Screen.AllScreens
                .FirstOrDefault(s => s.DeviceName == placement?.Screen);

            if (placement == null || !IsPlacementValid(placement) || screen == null)
            {
                InitializeDefaultValues(window);
                return null;
            }

            return new PlacementLoadResult(placement, screen);
        }

        private bool IsPlacementValid(WindowPlacement placement)
        {
            // A zero width or height counts as invalid and makes the caller use the default
            // placement.
            if (placement.Width == 0 || placement.Height == 0)
            {
                return false;
            }

            // The int casts truncate toward zero, so 10.7 becomes 10 before the overlap test.
            var rect = new Rect(
                (int)placement.X,
                (int)placement.Y,
                (int)placement.Width,
                (int)placement.Height
                );

            if (!IsVisibleOnAnyScreen(rect))
            {
                return false;
            }

            return true;
        }

        private bool IsVisibleOnAnyScreen(Rect rect)
        {
            foreach (var screen in Screen.AllScreens)
            {
                // Any overlap with any screen's working area is enough; the window does not need
                // to be fully visible.
                if (screen.WorkingArea.IntersectsWith(rect))
                {
                    return true;
                }
            }

            return false;
        }

        private void InitializeDefaultValues(Window window)
        {
            // Centered startup at a fixed 900 by 600 is the placement whenever nothing valid was
            // restored.
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.Width = 900;
            window.Height = 600;
        }

        private static void ApplyPlacement(Window window, WindowPlacement placement, Screen screen)
        {
            // Reverses SavePlacement: with WpfBounds.Left 1920, scale 1.25 and a stored X of 125,
            // x = 1920*1.25 + 125 = 2525.
            var x = screen.WpfBounds.Left * screen.ScaleFactor + placement.X;
            var y = screen.WpfBounds.Top * screen.ScaleFactor + placement.Y;

            WindowHelper.SetWindowPosition(window, (int)x, (int)y, (int)placement.Width, (int)placement.Height);

            // The saved state, such as maximized, is set after the position and size have been
            // applied.
            window.WindowState = placement.WindowState;
        }

        public string SavePlacement(Window window)
        {
            var screen = Screen.FromWindow(window);

            // Example: window.Left 2020 on a screen whose WpfBounds.Left is 1920 at scale 1.25
            // gives X = 100*1.25 = 125; width and height are scaled the same way.
            var x = (window.Left - screen.WpfBounds.Left) * screen.ScaleFactor;
            var y = (window.Top - screen.WpfBounds.Top) * screen.ScaleFactor;
            var width = window.Width * screen.ScaleFactor;
            var height = window.Height * screen.ScaleFactor;


            // The result is a JSON object with the six WindowPlacement properties, which
            // LoadPlacement expects to receive back.
            var xml = JsonSerializer.Serialize(new WindowPlacement
            {
                WindowState = window.WindowState,
                Screen = screen.DeviceName,
                X = x,
                Y = y,
                Width = width,
                Height = height,
            });

            return xml;
        }
    }
}
