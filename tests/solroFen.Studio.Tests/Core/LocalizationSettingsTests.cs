/*
 * Builds the language routines kernel and a solution holding German, which is the default and has
 * one key, and French. It then edits the options page's working list: it adds English as the new
 * default, renames German's region and deletes French. The solution must stay unchanged until
 * Save, and after Save the language manager has applied the removal, the changed fields and the
 * addition, with the new language given the first language's keys.
 */
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.LanguageRoutines;
using solroFen.Studio.Core.Localization;
using solroFen.Studio.Core.Messaging;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The localization options page edits a working list of the solution's languages; Save applies
/// the differences through the language manager.
/// </summary>
public class LocalizationSettingsTests
{
    [Fact]
    public void SavesAnAddedLanguageAChangedOneAndARemovedOneToTheSolution()
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IComponent[] components = [new InternalContractComponent(), new MessagingComponent(), new LanguageRoutinesComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        registry.RegisterService<ILogger, ListLogger>();
        var kernel = registry.BuildDependencyGraph();

        var workspace = kernel.Resolve<Workspace>();
        var solution = new Solution("/tmp/Demo/Demo.wfs", "Demo", workspace);
        var german = new Language(solution) { LanguageCode = "de", RegionCode = "DE", LanguageName = "German", RegionName = "Germany", IsDefault = true };
        german.Translations.Add(new Translation(german) { Key = "Title", Value = "Titel" });
        var french = new Language(solution) { LanguageCode = "fr", RegionCode = "FR" };
        solution.Languages.Add(german);
        solution.Languages.Add(french);
        workspace.ActiveSolution = solution;

        // The page wraps each solution language in a LanguageViewModel whose Locale is language
        // code, dash, region code.
        var settings = new LocalizationSettingsViewModel(workspace, null, kernel.Resolve<ILanguageManager>());
        Assert.True(settings.HasActiveSolution);
        Assert.Equal(["de-DE", "fr-FR"], settings.Languages.Select(l => l.Locale));

        // As the language dialog leaves them: a new default language, a renamed one, one deleted.
        var english = new LanguageViewModel(new Language(solution), settings)
        {
            LanguageCode = "en", RegionCode = "US", LanguageName = "English", RegionName = "United States", IsDefault = true
        };
        // English wraps a new Language that is not yet in the solution, so it counts as an
        // addition on Save.
        settings.Languages.Add(english);
        // German is unmarked so that English is the only default.
        settings.Languages[0].IsDefault = false;
        settings.Languages[0].RegionName = "Deutschland";
        // With nothing selected, Delete is not allowed; selecting French enables it.
        Assert.False(settings.CanDelete());
        settings.Languages[1].IsSelected = true;
        Assert.True(settings.CanDelete());
        // Delete removes the selected entry from the working list only.
        settings.Delete();
        Assert.Equal(["de-DE", "en-US"], settings.Languages.Select(l => l.Locale));
        // The description is built as LanguageName followed by RegionName in parentheses.
        Assert.Equal("English (United States)", english.Description);

        // Nothing reaches the solution before Save.
        Assert.Equal([german, french], solution.Languages);

        // Save compares the working list with the solution. It removes French, writes the region
        // name and default flag back onto the same German object, and adds English through the
        // language manager.
        settings.Save();

        Assert.Equal(["de-DE", "en-US"], solution.Languages.Select(l => l.LanguageCode + "-" + l.RegionCode));
        Assert.Equal("Deutschland", german.RegionName);
        // The added language follows German, at index 1.
        var added = solution.Languages[1];
        Assert.True(added.IsDefault);
        Assert.False(german.IsDefault);
        // A new language gets the keys of the first one.
        Assert.Equal(["Title"], added.Translations.Select(t => t.Key));
    }
}
