using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace solroFen.Studio.Core.Shell.Options;

/// <summary>
/// Backs the options window: the pages in priority order and the one shown.
/// </summary>
public class OptionsWindowViewModel : ObservableObject
{
    private OptionsPageViewModel? _selectedPage;

    public OptionsWindowViewModel(IEnumerable<OptionsRegistration> registrations, IApplicationKernel kernel, string? selectedId)
    {
        Pages = registrations.Select(r => new OptionsPageViewModel(r, kernel)).ToList();
        // An unknown or missing id opens the first page.
        _selectedPage = Pages.FirstOrDefault(p => p.Id == selectedId) ?? Pages.FirstOrDefault();
    }

    public string Title => Translations.OptionsTitle;

    public IReadOnlyList<OptionsPageViewModel> Pages { get; }

    public OptionsPageViewModel? SelectedPage
    {
        get => _selectedPage;
        set => SetProperty(ref _selectedPage, value);
    }

    /// <summary>
    /// Saves the pages that were opened; a page never shown has nothing to save.
    /// </summary>
    public void Save()
    {
        foreach (var page in Pages.Where(p => p.IsCreated))
        {
            if (page.Form is FrameworkElement { DataContext: IOptionsManager optionsManager })
            {
                optionsManager.Save();
            }
        }
    }
}

/// <summary>
/// One page of the options window; its form is created the first time it is shown.
/// </summary>
public class OptionsPageViewModel
{
    private readonly IApplicationKernel _kernel;
    private object? _form;

    public OptionsPageViewModel(OptionsRegistration registration, IApplicationKernel kernel)
    {
        Registration = registration;
        _kernel = kernel;
    }

    public OptionsRegistration Registration { get; }

    public string Id => Registration.Id;

    public string Title => Registration.Title;

    public bool IsCreated => _form is not null;

    public object Form => _form ??= _kernel.Resolve(Registration.FormType);
}
