/*
 * Presents a tree of attributes on a wizard page so the user can pick a path that starts at a root
 * attribute and goes down through referenced classes. The constructor builds the root nodes, and
 * child nodes are built only when a node is expanded: each node is subscribed to its own property
 * changes, and expanding it triggers the build. Selection and validity changes are passed on as
 * IsValid so the wizard can react. In single-selection mode an empty entry comes first, and an
 * existing path is restored once the roots exist.
 */
using solroFen.Studio.Core.Contract.Resources;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes
{
    public class ChooseComplexAttributePageViewModel : HierarchyObject<AttributeViewModel>, IValidatingWizardPage
    {
        /// <summary>
        /// Handed to every node built, both roots and children.
        /// </summary>
        private readonly AttributeType _allowedAttributeType;
        private readonly WizardViewModel _wizard;

        public ChooseComplexAttributePageViewModel(IEnumerable<LocalAttribute> attributes,
            ComplexLocalAttribute? existingAttribute, AttributeType allowedAttributeType, bool isAddingNewAttributes,
            WizardViewModel wizard)
        {
            _wizard = wizard;
            _allowedAttributeType = allowedAttributeType;

            if (isAddingNewAttributes)
            {
                // Extended selection lets several paths be picked at once, so no empty entry is
                // offered and no earlier choice is restored.
                SelectionMode = SelectionMode.Extended;
            }
            else
            {
                SelectionMode = SelectionMode.Single;

                // The empty entry stands for choosing no attribute. It wraps a throwaway attribute
                // on a throwaway class and solution, and only its name is shown.
                var emptyAttributeViewModel = new EmptyAttributeViewModel(new LocalAttribute(new LocalClass(new Solution("empty", "empty", new Workspace())))
                {
                    Name = Translations.Empty
                }, allowedAttributeType);
                // This node is subscribed to IsSelected only, so expanding it never builds
                // children.
                PropertyChangedEventManager.AddHandler(emptyAttributeViewModel, AttributeViewModel_PropertyChanged, nameof(IsSelected));

                Items.Add(emptyAttributeViewModel);
            }

            // Roots are sorted by name ignoring case, which is the same order BuildChildAttributes
            // uses for children.
            foreach (var attribute in attributes.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase))
            {
                var attributeViewModel = BuildAttributeViewModel(attribute);
                Items.Add(attributeViewModel);
            }

            if (!isAddingNewAttributes)
            {
                // This runs last because it needs the root nodes to be in Items already.
                RestoreSelection(existingAttribute);
            }
        }

        public IEnumerable<AttributeViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

        /// <summary>
        /// The page is invalid when nothing is selected, so a fresh extended-mode page stays
        /// invalid until the user picks something.
        /// </summary>
        public override bool IsValid => SelectedItems.Any() && SelectedItems.All(i => i.IsValid);
        public bool MultiSelect { get; }
        public SelectionMode SelectionMode { get; }

        internal void ConfirmCurrentSelection()
        {
            _wizard.GoNext();
        }

        private void RestoreSelection(ComplexLocalAttribute? existingAttribute)
        {
            if (existingAttribute == null)
            {
                // With no earlier path the first root is selected, and in single mode that is the
                // empty entry.
                Items.First().IsSelected = true;

                return;
            }

            var attributes = existingAttribute.Attributes;
            var last = attributes.LastOrDefault();
            var items = Items;
            foreach (var localAttribute in attributes)
            {
                // Each level is searched only among the children of the previous match. A miss
                // stops the walk, leaving the matched levels expanded and nothing selected.
                var match = items.FirstOrDefault(i => i.Attribute == localAttribute);
                if (match == null)
                {
                    break;
                }

                // Setting IsExpanded fires the handler, which builds the children at once, so
                // match.Items is filled before the next level is searched. For example, the path
                // A, B, C expands A and B, then expands C and selects it.
                match.IsExpanded = true;
                items = match.Items;

                if (match.Attribute == last)
                {
                    match.IsSelected = true;
                    return;
                }
            }
        }

        private AttributeViewModel BuildAttributeViewModel(LocalAttribute attribute)
        {
            var attributeViewModel = new AttributeViewModel(attribute, _allowedAttributeType);

            // An empty property name subscribes to every property change, which the handler needs
            // for IsValid, IsSelected and IsExpanded.
            PropertyChangedEventManager.AddHandler(attributeViewModel, AttributeViewModel_PropertyChanged, string.Empty);

            return attributeViewModel;
        }

        private void AttributeViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            var attributeViewModel = sender as AttributeViewModel;
            if (attributeViewModel == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(IsValid):
                case nameof(IsSelected):
                    RaisePropertyChanged(nameof(IsValid));
                    break;

                // Collapsing a node does nothing, so children already built keep their selection.
                case nameof(IsExpanded):
                    if (attributeViewModel.IsExpanded)
                    {
                        BuildChildAttributes(attributeViewModel);
                    }

                    return;
            }
        }

        private void BuildChildAttributes(AttributeViewModel attributeViewModel)
        {
            // Children already built are kept, so repeated expansion neither duplicates them nor
            // drops their selection.
            if (attributeViewModel.Items.Any())
            {
                return;
            }

            var attribute = attributeViewModel.Attribute;
            if (attribute.ReferenceClass == null)
            {
                return;
            }

            // No children are offered for an attribute whose remote side is already complex.
            if (attribute.RemoteAttribute?.AttributeType == RemoteAttributeType.Complex)
            {
                return;
            }

            // Children also pass through BuildAttributeViewModel, so they are subscribed and can
            // be expanded in turn.
            foreach (var a in attribute.ReferenceClass.Attributes.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase))
            {
                var avm = BuildAttributeViewModel(a);
                attributeViewModel.Items.Add(avm);
            }
        }
    }
}
