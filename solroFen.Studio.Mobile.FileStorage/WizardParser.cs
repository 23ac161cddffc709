/*
 * Loads and saves a Wizard and its pages. Loading fills shared view fields, resolves the binding
 * class, and copies the hide-progress flag. It then builds each page against that binding and
 * applies custom properties last. Every page in attribute mode whose attribute resolves to a child
 * list adds one "attribute" output to the wizard. Saving follows the same order and always stores
 * each page's mode as an integer.
 */
using System;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class WizardParser
    {
        /// <summary>
        /// Resolves the wizard's binding class on load and writes it back on save.
        /// </summary>
        private readonly ClassParser _bindingParser = new();
        private readonly AttributeParser _attributeParser = new();
        private readonly MobileViewParser _mobileViewParser = new();

        private readonly CustomPropertiesParser _customPropertiesParser = new();

        internal Wizard LoadWizard(WizardData viewData, Workflow workflow)
        {
            var view = new Wizard(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            // Must come before the page loop, because LoadPage passes wizard.Binding to
            // LoadComplexAttribute.
            view.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);

            view.HideProgress = viewData.HideProgress;

            foreach (var pageData in viewData.Pages)
            {
                // Pages keep the order of viewData.Pages. Each call may append to view.Outputs, so
                // two attribute pages give two outputs.
                view.Pages.Add(LoadPage(pageData, view));
            }

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Builds one Page owned by wizard. Pages use TabMode, and Mode is set in the initializer
        /// before the output check reads it.
        /// </summary>
        internal Page LoadPage(PageData pageData, Wizard wizard)
        {
            var page = new Page(wizard)
            {
                Id = pageData.Id,
                Name = pageData.Name,
                Mode = LoadMode(pageData),
                ChildList = _attributeParser.LoadComplexAttribute(pageData.Attribute, wizard.Solution, wizard.Binding)
            };

            // Both conditions are required. A FormReference page gets no output even if its
            // attribute resolves, and an Attribute page whose attribute resolves to null gets none
            // either.
            if (page.ChildList != null && page.Mode == TabMode.Attribute)
            {
                wizard.Outputs.Add(new solroFen.Studio.Mobile.Entities.Output(page, "attribute", Translations.TabOrPageOutputDescription, PortType.ComplexAttribute));
            }

            _customPropertiesParser.LoadCustomProperties(page, pageData);

            return page;
        }

        /// <summary>
        /// This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14
        /// </summary>
        [Obsolete("This method only exists because of backwards compatibility where the mode did not exist yet and can be removed in Version 2.14", false)]
        private static TabMode LoadMode(PageData pageData)
        {
            // True only for a non-null attribute with at least one character.
            bool hasAttribute = pageData.Attribute is { Length: > 0 };

            // With no stored mode, a non-empty attribute gives Attribute and a null or empty one
            // gives FormReference.
            if (!pageData.Mode.HasValue)
            {
                return hasAttribute ? TabMode.Attribute : TabMode.FormReference;
            }

            // A stored mode is used even when it disagrees with the attribute.
            return (TabMode)pageData.Mode.Value;
        }

        internal WizardData SaveWizard(Wizard view)
        {
            var viewData = new WizardData();

            _mobileViewParser.SaveMobileView(view, viewData);

            viewData.Binding = _bindingParser.SaveClass(view.Binding);

            // Copied as is. No other field depends on it.
            viewData.HideProgress = view.HideProgress;

            foreach (var page in view.Pages)
            {
                viewData.Pages.Add(SavePage(page));
            }

            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }

        internal PageData SavePage(Page page)
        {
            var pageData = new PageData
            {
                Id = page.Id,
                Name = page.Name,
                Mode = (int)page.Mode,
                Attribute = _attributeParser.SaveComplexAttribute(page.ChildList)
            };

            _customPropertiesParser.SaveCustomProperties(page, pageData);

            return pageData;
        }
    }
}
