/*
 * Main application window. It turns the command manager's commands into key bindings, live as
 * commands register and unregister, with one ProxyCommand per key gesture so that several commands
 * can share a gesture. When the window handle is created it restores the saved placement, then the
 * docking layout. Closing waits for the view model's asynchronous exit check. On the title-bar
 * icon, a single click opens the system menu after a short delay and a double click closes the
 * window.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell.Properties;
using solroFen.Studio.Core.Shell.Windowing;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using Timer = System.Timers.Timer;

namespace solroFen.Studio.Core.Shell;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public sealed partial class MainWindow : StudioWindow, IDisposable
{
    /// <summary>
    /// Tells a single click on the icon from a double click: the system menu waits until this timer
    /// runs out.
    /// </summary>
    private readonly Timer _clickTimer;
    private readonly IPlatform _platform;
    private readonly MainWindowViewModel _viewModel;
    private readonly Windowing.WindowPlacementSerializer _serializer;
    private bool _exitAllowed;
    /// <summary>
    /// Set while an exit check is running, so that further close requests don't start a second
    /// check.
    /// </summary>
    private bool _isCheckingExit;

    public MainWindow(MainWindowViewModel viewModel, ICommandManager commandManager, IPlatform platform, ILogger logger)
    {
        InitializeComponent();
        DataContext = viewModel;
        _viewModel = viewModel;

        _serializer = new Windowing.WindowPlacementSerializer(logger);

        // The handlers are subscribed before existing commands are bound, so commands registered
        // from now on also get key bindings.
        commandManager.CommandRegistered += Commands_CommandRegistered;
        commandManager.CommandUnregistered += Commands_CommandUnregistered;

        foreach (PitCommand command in commandManager.GetAllCommands())
        {
            RegisterKeyBinding(command);
        }

        _platform = platform;

        // The timer runs for 300 ms and fires once per Start because AutoReset is off.
        _clickTimer = new Timer(300);
        _clickTimer.AutoReset = false;
        _clickTimer.Elapsed += ClickTimer_Elapsed;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        // The saved placement is applied before the view model loads the window layout.
        _serializer.LoadPlacement(this, Settings.Default.MainWindowPlacement);
        _viewModel.LoadWindowLayout();
    }

    private void Commands_CommandRegistered(object sender, CommandEventArgs e)
    {
        RegisterKeyBinding(e.Command);
    }

    private void RegisterKeyBinding(PitCommand command)
    {
        if (command.KeyGesture != null)
        {
            KeyBinding? keyBinding = GetKeyBinding(command.KeyGesture);
            // An existing binding for the gesture is reused only if it holds a ProxyCommand.
            // Otherwise a new proxy binding is added, and the command is added to it.
            if (keyBinding is null || keyBinding.Command is not ProxyCommand proxyCommand)
            {
                proxyCommand = new ProxyCommand();
                keyBinding = new KeyBinding(proxyCommand, command.KeyGesture);
                InputBindings.Add(keyBinding);
            }

            proxyCommand.AddCommand(command.Command);
        }
    }

    private void Commands_CommandUnregistered(object sender, CommandEventArgs e)
    {
        UnregisterKeyBinding(e.Command);
    }

    private void UnregisterKeyBinding(PitCommand command)
    {
        if (command.KeyGesture != null)
        {
            KeyBinding keyBinding = GetKeyBinding(command.KeyGesture);
            // A binding shared with other commands stays for them.
            if (keyBinding != null && (keyBinding.Command is not ProxyCommand proxyCommand || !proxyCommand.RemoveCommand(command.Command)))
            {
                InputBindings.Remove(keyBinding);
            }
        }
    }

    private KeyBinding GetKeyBinding(KeyGesture gesture)
    {
        foreach (KeyBinding keyBinding in InputBindings.OfType<KeyBinding>())
        {
            // Gestures are matched by key and modifiers, not by reference, because each command
            // supplies its own KeyGesture instance.
            if (keyBinding.Gesture is KeyGesture keyGesture && keyGesture.Key == gesture.Key && keyGesture.Modifiers == gesture.Modifiers)
            {
                return keyBinding;
            }
        }

        return null;
    }

    private void OnExit(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// WPF reads Cancel when this method returns at its await, so closing is cancelled at once and
    /// started again once the exit check allows it; a close during the check starts no second one.
    /// </summary>
    protected override async void OnClosing(CancelEventArgs e)
    {
        e.Cancel = !_exitAllowed;
        base.OnClosing(e);
        if (!_exitAllowed && !_isCheckingExit)
        {
            _isCheckingExit = true;
            try
            {
                _exitAllowed = await _viewModel.ExitAsync();
            }
            finally
            {
                // The flag is reset even if ExitAsync throws, so a later close can run the check
                // again.
                _isCheckingExit = false;
            }
            // Calling Close again leads back into OnClosing, this time with _exitAllowed true, so
            // Cancel stays false and the window closes.
            if (_exitAllowed)
            {
                Close();
            }
        }
    }

    private void Image_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // The second click stops the pending timer, so the system menu does not open as well as
        // the window closing.
        if (e.ClickCount == 2)
        {
            _clickTimer.Stop();
            SystemCommands.CloseWindow(this);
            return;
        }
        if (e.ClickCount == 1)
        {
            // Restarting restores the full 300 ms wait on every single click.
            _clickTimer.Stop();
            _clickTimer.Start();
        }
    }

    private void ClickTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        // System.Timers.Timer raises Elapsed off the UI thread, so the menu is shown on the main
        // thread.
        _platform.OnMainThread(() =>
        {
            Point? relativeMousePoint = GetMousePointInScreenCoordinates();
            if (relativeMousePoint.HasValue)
            {
                SystemCommands.ShowSystemMenu(this, relativeMousePoint.GetValueOrDefault());
            }
        });

    }

    private Point? GetMousePointInScreenCoordinates()
    {
        // The screen DPI is read from non-public SystemParameters properties through reflection.
        // If either one is missing or not an int, null is returned and no menu is shown.
        var dpiXProperty = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.Static | BindingFlags.NonPublic);
        var dpiYProperty = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.Static | BindingFlags.NonPublic);

        if (dpiXProperty?.GetValue(null, null) is int dpiX && dpiYProperty?.GetValue(null, null) is int dpiY)
        {
            // Example: at 144 DPI the scale is 1.5, so the screen point (300, 150) becomes (200,
            // 100) in device-independent units.
            var dpiXScale = dpiX / 96.0;
            var dpiYScale = dpiY / 96.0;

            var point = PointToScreen(Mouse.GetPosition(this));
            return new Point(point.X / dpiXScale, point.Y / dpiYScale);
        }
        return null;
    }

    /// <summary>
    /// Stops and releases the click timer so that no pending Elapsed can show a menu afterwards.
    /// </summary>
    public void Dispose()
    {
        _clickTimer.Stop();
        _clickTimer.Dispose();
    }

    private void Save(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.Save();
    }

    /// <summary>
    /// Enables the save command only while the last active editor can be saved.
    /// </summary>
    private void CanSave(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CanSave();
    }

    private void OpenSolution(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.OpenSolution();
    }
}
