/*
 * Plugs the localization feature into the studio shell through its registration interfaces: an
 * options page, a Translations window, a command that shows that window, a menu entry bound to the
 * command, a property editor template for translatable text, and transient services for the
 * window, form and view models. Each Register method has an Unregister counterpart that removes
 * the same identifier, so the strings in each pair must stay equal. Initialize supplies the window
 * presenter that the command uses.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Localization.Properties;

namespace solroFen.Studio.Core.Localization
{
    public class LocalizationComponent : IComponent, IOptionsContributor, IWindowContributor, ICommandContributor, IMenuContributor, IPropertyTemplateContributor, IServiceContributor
    {
        /// <summary>
        /// Null until Initialize is called, and until then ShowTranslations does nothing.
        /// </summary>
        private IWindowPresenter? _windowPresenter;

        public string Name => "Pit.Studio.Localization";

        public void Initialize(IWindowPresenter presenter)
        {
            _windowPresenter = presenter;
        }

        public void RegisterOptions(IOptionsRegistry registry)
        {
            registry.RegisterOptionsForm<LocalizationSettingsForm>(Name, Resources.Localization, 4000);
        }

        public void UnregisterOptions(IOptionsRegistry registry)
        {
            registry.UnregisterOptionsForm(Name);
        }

        public void RegisterWindows(IWindowRegistry registry)
        {
            registry.RegisterWindow<Translations>("Pit.Studio.Translations");
        }

        public void UnregisterWindows(IWindowRegistry registry)
        {
            registry.UnregisterWindow("Pit.Studio.Translations");
        }

        public void RegisterCommands(ICommandRegistry registry)
        {
            // The menu entry in RegisterMenus names this same command identifier, so renaming it
            // means changing both places.
            registry.RegisterCommand("Pit.Studio.ShowTranslations", new Command(ShowTranslations));
        }

        public void UnregisterCommands(ICommandRegistry registry)
        {
            registry.UnregisterCommand("Pit.Studio.ShowTranslations");
        }

        private void ShowTranslations()
        {
            _windowPresenter?.ShowWindow("Pit.Studio.Translations");
        }

        public void RegisterMenus(IMenuRegistry registry)
        {
            registry.RegisterMenu("Pit.Studio.View.Translations", Resources.TranslationsAccessText, "Pit.Studio.ShowTranslations", "Pit.Studio.View", "TranslationIcon", "4_OtherWindows");
        }

        public void UnregisterMenus(IMenuRegistry registry)
        {
            registry.UnregisterMenu("Pit.Studio.View.Translations");
        }

        public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
        {
            // The template's visual tree builds a TranslatableTextPropertyTemplate control for any
            // property whose value is a TranslatableTextViewModel.
            var template = new System.Windows.DataTemplate()
            {
                VisualTree = new(typeof(TranslatableTextPropertyTemplate))
            };
            registry.RegisterPropertyTemplate<TranslatableTextViewModel>("Pit.Studio.TranslatableTextTemplate", template);
        }

        public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
        {
            registry.UnregisterPropertyTemplate("Pit.Studio.TranslatableTextTemplate");
        }

        public void RegisterServices(IServiceRegistry registry)
        {
            // Transient registration yields a new instance on every resolve, so no state in these
            // windows or view models is shared between resolutions.
            registry.RegisterTransient<Translations>();
            registry.RegisterTransient<TranslationsViewModel>();
            registry.RegisterTransient<LocalizationSettingsForm>();
            registry.RegisterTransient<LocalizationSettingsViewModel>();
        }
    }
}
