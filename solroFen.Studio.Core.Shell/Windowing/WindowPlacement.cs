/*
 * JSON data shape for a saved window: its position and size (scaled offsets from its screen's
 * origin), its state, and the device name of that screen.
 */
using System.Windows;

namespace solroFen.Studio.Core.Shell.Windowing
{
    public class WindowPlacement
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public WindowState WindowState { get; set; }

        public string Screen { get; set; } = string.Empty;
    }
}
