/*
 * Saves and restores the main window's position, size and state as JSON in the MainWindowPlacement
 * setting. SavePlacement copies the window's bounds and state into a WindowPlacement, serializes
 * it and saves the settings, and LoadPlacement reads it back on a later run. A missing,
 * unreadable, zero-sized or off-screen placement gives way to defaults, so the window still opens
 * visibly.
 */
using System;
using System.Drawing;
using System.Text.Json;
using System.Windows;
using System.Windows.Forms;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell.Properties;

namespace solroFen.Studio.Core.Shell;

public class WindowPlacement
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Width { get; set; }
    public double Height { get; set; }
    public WindowState WindowState { get; set; }
}

public class WindowPlacementSerializer
{
    private readonly ILogger _logger;

    public WindowPlacementSerializer(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Uses the defaults for an empty setting, a deserialization error (logged, not rethrown) or a
    /// placement that fails validation; otherwise it applies the stored values directly.
    /// </summary>
    public void LoadPlacement(Window window)
    {
        if (string.IsNullOrWhiteSpace(Settings.Default.MainWindowPlacement))
        {
            InitializeDefaultValues(window);

            return;
        }

        WindowPlacement placement = null;
        try
        {
            placement = JsonSerializer.Deserialize<WindowPlacement>(Settings.Default.MainWindowPlacement);
        }
        catch(Exception exception)
        {
            _logger.LogException(exception, "The main window could not be placed at the previous position.");
        }

        if (placement == null || ! IsPlacementValid(placement))
        {
            InitializeDefaultValues(window);

            return;
        }

        window.WindowState = placement.WindowState;
        window.Left = placement.X;
        window.Top = placement.Y;
        window.Width = placement.Width;
        window.Height = placement.Height;
    }

    private bool IsPlacementValid(WindowPlacement placement)
    {
        // A zero width or height is rejected first; the doubles are then truncated to ints, so
        // X=10.7 becomes 10.
        if (placement.Width == 0 || placement.Height == 0)
        {
            return false;
        }

        var rect = new Rectangle((int)placement.X, (int)placement.Y, (int)placement.Width, (int)placement.Height);
        if (!IsVisibleOnAnyScreen(rect))
        {
            return false;
        }

        return true;
    }

    private bool IsVisibleOnAnyScreen(Rectangle rect)
    {
        // Partial overlap is enough: a 900-wide window at X=1800 still meets a 1920-wide working
        // area if its Y range overlaps too.
        foreach(var screen in Screen.AllScreens)
        {
            if(screen.WorkingArea.IntersectsWith(rect))
            {
                return true;
            }
        }

        return false;
    }

    private void InitializeDefaultValues(Window window)
    {
        window.WindowState = WindowState.Maximized;
        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        window.Width = 900;
        window.Height = 600;
    }

    public void SavePlacement(Window window)
    {
        var placement = new WindowPlacement()
        {
            WindowState = window.WindowState,
            X = window.Left,
            Y = window.Top,
            Width = window.Width,
            Height = window.Height
        };

        // Overwrites any earlier placement; Save persists it for the next LoadPlacement.
        Settings.Default.MainWindowPlacement = JsonSerializer.Serialize(placement);

        Settings.Default.Save();
    }
}
