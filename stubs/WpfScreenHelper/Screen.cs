// Stand-in for WpfScreenHelper (not served here): only the members solroFen Studio calls.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace WpfScreenHelper;

/// <summary>
/// A display, read through the Windows Forms screen list: device name, working area in pixels,
/// bounds in WPF units, and the system scale factor.
/// </summary>
public class Screen
{
    private readonly System.Windows.Forms.Screen _screen;

    private Screen(System.Windows.Forms.Screen screen)
    {
        _screen = screen;
    }

    public static IEnumerable<Screen> AllScreens => System.Windows.Forms.Screen.AllScreens.Select(s => new Screen(s));

    /// <summary>
    /// The display that holds the largest part of <paramref name="window"/>.
    /// </summary>
    public static Screen FromWindow(Window window)
    {
        return new Screen(System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle));
    }

    public string DeviceName => _screen.DeviceName;

    /// <summary>
    /// Device pixels per WPF unit (1.0 at 96 dpi).
    /// </summary>
    public double ScaleFactor => SystemScaleFactor;

    internal static double SystemScaleFactor
    {
        get
        {
            using var graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            return graphics.DpiX / 96.0;
        }
    }

    /// <summary>
    /// The working area (without the task bar), in pixels.
    /// </summary>
    public Rect WorkingArea
    {
        get
        {
            var area = _screen.WorkingArea;
            return new Rect(area.X, area.Y, area.Width, area.Height);
        }
    }

    /// <summary>
    /// The bounds, in WPF units.
    /// </summary>
    public Rect WpfBounds
    {
        get
        {
            var bounds = _screen.Bounds;
            var scale = ScaleFactor;
            return new Rect(bounds.X / scale, bounds.Y / scale, bounds.Width / scale, bounds.Height / scale);
        }
    }
}

public static class WindowHelper
{
    /// <summary>
    /// Places <paramref name="window"/> at a position and size given in pixels.
    /// </summary>
    public static void SetWindowPosition(Window window, int x, int y, int width, int height)
    {
        var scale = Screen.SystemScaleFactor;
        window.Left = x / scale;
        window.Top = y / scale;
        window.Width = width / scale;
        window.Height = height / scale;
    }
}
