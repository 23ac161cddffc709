/*
 * Maps string ids to content types, and creates, shows and removes the matching docked windows
 * through the docking manager. Each id is matched against LayoutAnchorable.ContentId. Window
 * content is resolved from the kernel only when a window is first shown or a layout is loaded, so
 * an id must be registered before either step to get content. Layouts travel as JSON:
 * WindowLayoutConverter turns the live layout into an Anchorables model and back. The saved JSON
 * lives in Settings.Default.WindowLayout, and an embedded default-layout.json resource is the
 * fallback when nothing usable is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using AvalonDock.Layout;
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Docking.Layout;
using solroFen.Studio.Core.Docking.Resources;

namespace solroFen.Studio.Core.Docking;

internal class WindowManager : IWindowPresenter, IWindowRegistry, IWindowLayoutSerializer
{
    private readonly IAvalonDockManager _dockingManager;
    private readonly IApplicationKernel _kernel;
    private readonly ILogger _logger;
    private readonly JsonSerializerSettings _serializerSettings;
    /// <summary>
    /// Holds one registration per id, and the id doubles as the anchorable ContentId.
    /// </summary>
    private readonly Dictionary<string, WindowRegistration> _registry = new();

    public WindowManager(
        IAvalonDockManager dockingManager,
        IApplicationKernel kernel,
        ILogger logger)
    {
        _dockingManager = dockingManager;
        _kernel = kernel;
        _logger = logger;
        // Saving and loading share these settings. TypeNameHandling.Auto writes a type name
        // wherever a value's runtime type differs from its declared type, so loading can rebuild
        // the same types.
        _serializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            TypeNameHandling = TypeNameHandling.Auto
        };
    }

    /// <summary>
    /// The first registration for an id wins, and later calls with the same id are ignored rather
    /// than replacing the type. Only typeof(T) is stored, and no instance is created here.
    /// </summary>
    public void RegisterWindow<T>(string id) where T : class
    {
        if (_registry.ContainsKey(id))
        {
            return;
        }

        var registration = new WindowRegistration(id, typeof(T));

        _registry[id] = registration;
    }

    /// <summary>
    /// Unknown ids are ignored. For a known id, the registration is dropped before any open
    /// anchorable with that ContentId is removed.
    /// </summary>
    public void UnregisterWindow(string id)
    {
        if (!_registry.ContainsKey(id))
        {
            return;
        }

        _registry.Remove(id);

        RemoveAnchorable(id);
    }

    /// <summary>
    /// Returns false when no anchorable has this ContentId or its content is not a
    /// FrameworkElement. Otherwise it returns the docking manager's own result.
    /// </summary>
    private bool RemoveAnchorable(string id)
    {
        LayoutAnchorable? anchorable = GetAnchorableByContentId(id);
        if (anchorable == null)
        {
            return false;
        }

        if (anchorable.Content is not FrameworkElement content)
        {
            return false;
        }

        return _dockingManager.RemoveWindow(content);
    }

    /// <summary>
    /// An existing anchorable is reused, and a new one is created only when none has this
    /// ContentId. If the kernel does not yield a FrameworkElement, nothing is shown.
    /// </summary>
    public void ShowWindow(string id)
    {
        if (!_registry.ContainsKey(id))
        {
            return;
        }

        WindowRegistration registration = _registry[id];

        LayoutAnchorable? anchorable = GetAnchorableByContentId(id) ??
                                       CreateWindow(registration);

        if (anchorable == null)
        {
            return;
        }

        anchorable.IsActive = true;
        anchorable.IsVisible = true;
    }

    /// <summary>
    /// Each call resolves a fresh instance. After AddNewWindow the layout is searched again by id,
    /// so the caller gets the anchorable the docking manager built.
    /// </summary>
    private LayoutAnchorable? CreateWindow(WindowRegistration registration)
    {
        if (_kernel.Resolve(registration.ContentType) is not FrameworkElement content)
        {
            return null;
        }

        _dockingManager.AddNewWindow(content, registration.Id);

        return GetAnchorableByContentId(registration.Id);
    }

    private LayoutAnchorable? GetAnchorableByContentId(string id)
    {
        // Searches the whole layout tree and returns the first anchorable whose ContentId equals
        // id, or null.
        return _dockingManager.Layout.Descendents().OfType<LayoutAnchorable>().FirstOrDefault(a => a.ContentId == id);
    }

    /// <summary>
    /// A blank saved layout, or one that LoadWindowLayout rejects, falls back to the embedded
    /// default.
    /// </summary>
    public void LoadActiveOrDefaultWindowLayout()
    {
        if (string.IsNullOrWhiteSpace(Settings.Default.WindowLayout))
        {
            LoadDefaultWindowLayout();
            return;
        }

        if (!LoadWindowLayout(Settings.Default.WindowLayout))
        {
            LoadDefaultWindowLayout();
        }
    }

    /// <summary>
    /// Returns false when deserialization yields null or any step throws. Content is resolved
    /// before RemoveAllWindows, so a failure in deserializing, converting or resolving leaves the
    /// current windows in place.
    /// </summary>
    public bool LoadWindowLayout(string windowLayoutJson)
    {
        try
        {
            Anchorables? entity = JsonConvert.DeserializeObject<Anchorables>(windowLayoutJson, _serializerSettings);

            if (entity == null)
            {
                return false;
            }

            WindowLayoutConverter converter = new();

            LayoutRoot? root = converter.ConvertBack(entity);

            // The list is materialized because it is walked twice: once to attach content and once
            // after the root is swapped.
            List<LayoutAnchorable> anchorables = root.Descendents().OfType<LayoutAnchorable>().ToList();

            // Anchorables with unregistered ids keep whatever content the converter gave them.
            foreach (LayoutAnchorable? anchorable in anchorables)
            {
                AssignRegisteredContent(anchorable);
            }

            _dockingManager.RemoveAllWindows();

            _dockingManager.DockingManager.Layout = root;

            // Only anchorables holding a FrameworkElement are handed to AddExistingWindow.
            foreach (LayoutAnchorable? anchorable in anchorables)
            {
                if (anchorable.Content is not FrameworkElement content)
                {
                    continue;
                }

                _dockingManager.AddExistingWindow(content);
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// If the resource is missing, nothing loads, and a failed load is ignored.
    /// </summary>
    public void LoadDefaultWindowLayout()
    {
        string? windowLayout = GetDefaultWindowLayout();

        if (windowLayout != null)
        {
            LoadWindowLayout(windowLayout);
        }
    }

    /// <summary>
    /// Resolves a new content instance from the kernel for each registered anchorable.
    /// </summary>
    private void AssignRegisteredContent(LayoutAnchorable anchorable)
    {
        if (!_registry.ContainsKey(anchorable.ContentId))
        {
            return;
        }

        WindowRegistration registration = _registry[anchorable.ContentId];

        if (_kernel.Resolve(registration.ContentType) is not FrameworkElement content)
        {
            return;
        }

        anchorable.Content = content;
    }

    /// <summary>
    /// Skipped when there is no main window. Otherwise the current layout JSON is stored in
    /// settings and persisted.
    /// </summary>
    public void SaveWindowLayout()
    {
        if (Application.Current.MainWindow == null)
        {
            return;
        }

        Settings.Default.WindowLayout = GetCurrentWindowLayout();
        Settings.Default.Save();
    }

    public string GetCurrentWindowLayout()
    {
        WindowLayoutConverter windowLayoutConverter = new();

        Anchorables? model = windowLayoutConverter.Convert(_dockingManager.Layout);

        return JsonConvert.SerializeObject(model, _serializerSettings);
    }

    private string? GetDefaultWindowLayout()
    {
        Assembly assembly = Assembly.GetExecutingAssembly();

        // With this class's namespace, the name becomes
        // "solroFen.Studio.Core.Docking.Resources.default-layout.json".
        string resourceName = GetType().Namespace + ".Resources.default-layout.json";

        try
        {
            using Stream? stream = assembly.GetManifestResourceStream(resourceName);

            if (stream == null)
            {
                return null;
            }

            using StreamReader reader = new(stream);

            return reader.ReadToEnd();
        }
        catch (Exception e)
        {
            // A read failure is logged and leads to the same null result as a missing resource.
            _logger.Log("Exception while reading default window layout from " + resourceName + ": " + e.Message);
        }

        return null;
    }
}
