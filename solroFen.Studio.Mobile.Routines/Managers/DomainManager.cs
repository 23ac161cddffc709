/*
 * Lets the user pick domain classes, or attributes of a domain class, that have no mobile
 * extension yet. It wraps each pick in a MobileClass or MobileAttribute, adds it to its owner,
 * logs it and shows the new items together. It also removes extensions from their owners. The
 * owning project's IncrementContractVersionOnExport flag is set only when a selection is non-empty
 * or a removal succeeds. All state lives in the project and class objects passed in; the class
 * holds only its injected services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using System.Linq;
using SolutionItemCollection = System.Collections.Generic.List<solroFen.Studio.Core.Entities.SolutionItems.SolutionItem>;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    internal class DomainManager(IDomainPresenter classPresenter, ISolutionItemPresenter solutionItemPresenter, ILogger logger) : IDomainManager
    {
        private readonly IDomainPresenter _classPresenter = classPresenter;
        private readonly ISolutionItemPresenter _solutionItemPresenter = solutionItemPresenter;
        private readonly ILogger _logger = logger;

        public void CreateClassExtensions(MobileProject project)
        {
            // Offers only domain classes that no existing extension points to. For example, with
            // classes A, B and C and an extension already made for B, A and C are offered. The
            // filter is lazy and runs when the presenter enumerates it.
            var selectableClasses = project.Solution.Classes.Where(c => project.ClassExtensions.All(e => e.DomainClass != c));
            var selectedClasses = _classPresenter.PresentClassesForSelection(selectableClasses);

            // An empty selection returns here before the flag is set, so the project is left
            // untouched.
            if (!selectedClasses.Any())
                return;

            project.IncrementContractVersionOnExport = true;

            var createdExtensions = new SolutionItemCollection();

            foreach (var item in selectedClasses)
            {
                var classExtension = new MobileClass(project) { DomainClass = item };
                project.ClassExtensions.Add(classExtension);
                createdExtensions.Add(classExtension);
                _logger.Log($"Created extension for domain class '{item}'.");
            }

            // The spread copies the collected items into an array, so every new extension is
            // presented in one call.
            _solutionItemPresenter.PresentSolutionItems([.. createdExtensions]);
        }

        public void CreateAttributeExtensions(MobileClass classExtension)
        {
            // A class extension without a domain class offers an empty set, yet the presenter is
            // still called with it.
            var selectableAttributes = classExtension.DomainClass?.Attributes.Where(a => classExtension.Attributes.All(e => e.DomainAttribute != a)) ?? [];
            var selectedAttributes = _classPresenter.PresentAttributesForSelection(selectableAttributes);

            if (!selectedAttributes.Any())
                return;

            // The flag sits on the project that owns the class extension, not on the class
            // extension itself.
            classExtension.MobileProject.IncrementContractVersionOnExport = true;

            var createdExtensions = new SolutionItemCollection();

            foreach (var item in selectedAttributes)
            {
                var attributeExtension = new MobileAttribute(classExtension) { DomainAttribute = item };
                classExtension.Attributes.Add(attributeExtension);
                createdExtensions.Add(attributeExtension);
                _logger.Log($"Created extension for domain attribute '{item}' in class extension '{classExtension}'.");
            }

            _solutionItemPresenter.PresentSolutionItems([.. createdExtensions]);
        }

        public bool RemoveClassExtension(MobileClass classExtension)
        {
            // Remove returns false when the extension is not in the project's list; the flag and
            // log are then skipped and false is returned.
            if (classExtension.MobileProject.ClassExtensions.Remove(classExtension))
            {
                classExtension.MobileProject.IncrementContractVersionOnExport = true;
                _logger.Log($"Removed class extension '{classExtension}'.");
                return true;
            }

            return false;
        }

        public bool RemoveAttributeExtension(MobileAttribute attributeExtension)
        {
            // As with class extensions, a failed removal leaves the project flag unset and logs
            // nothing.
            if (attributeExtension.MobileClass.Attributes.Remove(attributeExtension))
            {
                attributeExtension.MobileClass.MobileProject.IncrementContractVersionOnExport = true;
                _logger.Log($"Removed attribute extension '{attributeExtension}' from class extension '{attributeExtension.MobileClass}'.");
                return true;
            }

            return false;
        }
    }
}
