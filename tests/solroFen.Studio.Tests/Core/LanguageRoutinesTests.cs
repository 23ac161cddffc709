/*
 * Builds a kernel from the internal contract, messaging and language routines components with a
 * ListLogger. It sets up a solution whose default German language has two keys and subscribes to
 * LanguagesModifiedMessage. It then drives the language and translation managers through adding a
 * language, renaming a key, removing a translation and removing the language, checking the
 * solution after each step and the number of announcements at the end.
 */
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.LanguageRoutines;
using solroFen.Studio.Core.Messaging;

namespace solroFen.Studio.Tests.Core;

public class LanguageRoutinesTests
{
    [Fact]
    public void AddsALanguageWithTheKeysOfTheFirstRenamesAKeyUniquelyAndRemovesIt()
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IComponent[] components = [new InternalContractComponent(), new MessagingComponent(), new LanguageRoutinesComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        // Stands in for the status bar, the logger the shell registers last.
        registry.RegisterService<ILogger, ListLogger>();
        var kernel = registry.BuildDependencyGraph();

        // The workspace comes from the kernel, so the managers and the test share it. It is made
        // active only after German has been added.
        var workspace = kernel.Resolve<Workspace>();
        var solution = new Solution("/tmp/Demo/Demo.wfs", "Demo", workspace);
        var german = new Language(solution) { LanguageCode = "de", RegionCode = "DE", IsDefault = true };
        german.Translations.Add(new Translation(german) { Key = "Title", Value = "Titel" });
        german.Translations.Add(new Translation(german) { Key = "Save", Value = "Speichern" });
        solution.Languages.Add(german);
        workspace.ActiveSolution = solution;
        var messages = new List<LanguagesModifiedMessage>();
        // The list's Add is the handler, so every announcement is collected in order.
        kernel.Resolve<IMessageBroker>().Subscribe<LanguagesModifiedMessage>(messages.Add);
        var languages = kernel.Resolve<ILanguageManager>();
        var translations = kernel.Resolve<ITranslationManager>();

        // The new language gets an empty translation for every key of the first language.
        var english = new Language(solution) { LanguageCode = "en", RegionCode = "US" };
        // The language is appended after German, and the keys are copied from the first language
        // in the list, which here is German.
        languages.AddLanguage(english);

        Assert.Equal([german, english], solution.Languages);
        Assert.Equal(["Title", "Save"], english.Translations.Select(t => t.Key));
        Assert.All(english.Translations, t => Assert.Equal(string.Empty, t.Value));
        Assert.All(english.Translations, t => Assert.Same(english, t.Language));

        // A key taken in the language gets a number appended.
        var title = english.Translations[0];
        // English already has Save, so renaming Title to Save yields Save1.
        translations.UpdateKey(title, "Save");
        Assert.Equal("Save1", title.Key);

        Assert.True(translations.RemoveTranslation(english, title));
        Assert.Equal(["Save"], english.Translations.Select(t => t.Key));
        // The translation is already gone, so a second removal returns false instead of throwing.
        Assert.False(translations.RemoveTranslation(english, title));

        languages.RemoveLanguage(english);
        Assert.Equal([german], solution.Languages);
        // Adding, the key change, removing the translation and removing the language were announced.
        Assert.Equal(4, messages.Count);
        // Every announcement names the solution it concerns.
        Assert.All(messages, m => Assert.Same(solution, m.Solution));
    }
}
