using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace solroFen.Studio.Core.Shell.Options;

/// <summary>
/// Keeps the pages of the options window and shows the window. Pages are ordered by priority,
/// lowest first; each page is a form resolved from the kernel whose view model saves it.
/// </summary>
public class OptionsManager : IOptionsRegistry, ISettingsPresenter
{
    private readonly IApplicationKernel _kernel;
    private readonly List<OptionsRegistration> _registrations = [];

    public OptionsManager(IApplicationKernel kernel)
    {
        _kernel = kernel;
    }

    /// <summary>
    /// Equal priorities keep the order of registration.
    /// </summary>
    public IEnumerable<OptionsRegistration> Registrations => _registrations.OrderBy(r => r.Priority);

    /// <summary>
    /// A repeated id replaces the page registered before under it.
    /// </summary>
    public void RegisterOptionsForm<T>(string id, string title, int priority) where T : class
    {
        _registrations.RemoveAll(r => r.Id == id);
        _registrations.Add(new OptionsRegistration(id, title, priority, typeof(T)));
    }

    public void UnregisterOptionsForm(string id)
    {
        _registrations.RemoveAll(r => r.Id == id);
    }

    /// <summary>
    /// Opens the options window on the page with the given id, or on the first page. The pages are
    /// saved only when the window is confirmed.
    /// </summary>
    public void ShowSettings(string? settingsId = null)
    {
        var viewModel = new OptionsWindowViewModel(Registrations, _kernel, settingsId);
        var window = new OptionsWindow(viewModel);
        if (Application.Current?.MainWindow is Window owner && owner.IsVisible)
        {
            window.Owner = owner;
        }

        if (window.ShowDialog() == true)
        {
            viewModel.Save();
        }
    }
}
