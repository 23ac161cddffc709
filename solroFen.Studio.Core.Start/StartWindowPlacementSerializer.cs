/*
 * Stores the start window's state, position and size as a JSON string in the application settings
 * and restores them later. LoadPlacement falls back to a centered 900x600 normal window when the
 * setting is blank, fails to deserialize, has zero width or height, or lies outside every screen's
 * working area. SavePlacement captures the current values and saves the settings at once.
 */
using System;
using System.Text.Json;
using System.Windows;
using System.Windows.Forms;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell;
using Window = System.Windows.Window;

namespace solroFen.Studio.Core.Start;

internal class StartWindowPlacementSerializer
{
    private readonly ILogger _logger;

    public StartWindowPlacementSerializer(ILogger logger)
    {
        _logger = logger;
    }

    public void LoadPlacement(Window window)
    {
        if (string.IsNullOrWhiteSpace(Resources.Settings.Default.StartWindowPlacement))
        {
            InitializeDefaultValues(window);
            return;
        }

        WindowPlacement? windowPlacement = null;

        try
        {
            windowPlacement = JsonSerializer.Deserialize<WindowPlacement>(Resources.Settings.Default.StartWindowPlacement);
        }
        catch (Exception error)
        {
            // The failure is only logged; windowPlacement stays null, so the default branch below
            // runs.
            _logger.LogException(error, "The start window could not be placed at the previous position.");
        }

        if (windowPlacement is null || !IsPlacementValid(windowPlacement))
        {
            InitializeDefaultValues(window);
            return;
        }

        window.WindowState = windowPlacement.WindowState;
        window.Left = windowPlacement.X;
        window.Top = windowPlacement.Y;
        window.Width = windowPlacement.Width;
        window.Height = windowPlacement.Height;
    }

    private bool IsPlacementValid(WindowPlacement placement)
    {
        if (placement.Width == 0 || placement.Height == 0)
        {
            return false;
        }

        // The double values are truncated to int, so an X of 10.7 becomes 10, to build the
        // rectangle tested against screen working areas.
        var screenBounds = new System.Drawing.Rectangle((int)placement.X, (int)placement.Y, (int)placement.Width,
            (int)placement.Height);

        if (!IsVisibleOnAnyScreen(screenBounds))
        {
            return false;
        }

        return true;
    }

    private bool IsVisibleOnAnyScreen(System.Drawing.Rectangle rect)
    {
        foreach (var screen in Screen.AllScreens)
        {
            // Any overlap counts, so a window that is mostly off-screen still passes.
            if (screen.WorkingArea.IntersectsWith(rect))
            {
                return true;
            }
        }

        return false;
    }

    private void InitializeDefaultValues(Window window)
    {
        window.WindowState = WindowState.Normal;
        // Left and Top are not set here; CenterScreen positions the window when it is shown.
        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        window.Width = 900;
        window.Height = 600;
    }

    public void SavePlacement(Window window)
    {
        var windowPlacement = new WindowPlacement
        {
            WindowState = window.WindowState,
            X = window.Left,
            Y = window.Top,
            Width = window.Width,
            Height = window.Height,
        };

        Resources.Settings.Default.StartWindowPlacement = JsonSerializer.Serialize(windowPlacement);
        // Each call writes the settings store immediately.
        Resources.Settings.Default.Save();
    }
}
