/*
 * Page model for choosing attributes. It builds a sorted list of AttributeViewModel items, puts an
 * Empty item first when a single existing choice is being edited, and restores that choice by
 * expanding down its path. Children are built only when an item is first expanded, through a weak
 * property-changed handler that also re-raises the page's IsValid whenever an item's selection or
 * validity changes. ConfirmCurrentSelection moves the owning wizard on.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Resources;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

public class ChooseAttributePageViewModel : HierarchyObject<AttributeViewModel>, IValidatingWizardPage
{
    private readonly AttributeType _allowedAttributeType;
    private readonly WizardViewModel _wizard;
    private readonly bool _isComplex;

    public ChooseAttributePageViewModel(WizardViewModel wizard, IEnumerable<DomainAttribute> attributes, ComplexAttribute? existingAttribute, AttributeType allowedAttributeType, bool isAddingNewAttributes, bool isComplex)
    {
        _wizard = wizard;
        _isComplex = isComplex;
        _allowedAttributeType = allowedAttributeType;

        if (isAddingNewAttributes)
        {
            // Adding new attributes allows extended selection and offers no Empty item.
            SelectionMode = SelectionMode.Extended;
            Description = isComplex
                ? Translations.ChooseMultipleComplexAttributes
                : Translations.ChooseMultipleSimpleAttributes;
        }
        else
        {
            SelectionMode = SelectionMode.Single;
            // The Empty item needs a DomainAttribute, which needs a DomainClass and a Solution, so
            // placeholder ones are created just to carry the translated Empty name.
            var emptyDomainAttribute = new DomainAttribute(new DomainClass(new Solution("empty", "empty", new Workspace()))) { Name = Translations.Empty };
            var viewModel = new EmptyAttributeViewModel(emptyDomainAttribute, allowedAttributeType);
            // For the Empty item only IsSelected changes are handled, so expanding it never builds
            // children.
            PropertyChangedEventManager.AddHandler(viewModel, AttributeViewModel_PropertyChanged, nameof(IsSelected));
            Items.Add(viewModel);
            Description = isComplex
                ? Translations.ChooseSingleComplexAttribute
                : Translations.ChooseSingleSimpleAttribute;
        }

        // Sorted ordinally ignoring case, so apple comes before Banana.
        var sortedAttributes = attributes.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase);
        foreach (var domainAttribute in sortedAttributes)
        {
            var viewModel = BuildAttributeViewModel(domainAttribute);
            Items.Add(viewModel);
        }

        if (!isAddingNewAttributes)
        {
            // Runs after all items exist, so a null existing attribute can select the Empty item,
            // which was added first.
            RestoreSelection(existingAttribute);
        }
    }

    public string Description { get; }

    public IEnumerable<AttributeViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

    /// <summary>
    /// Needs at least one selected item in AllItems, and every selected item must itself be valid.
    /// </summary>
    public override bool IsValid => SelectedItems.Any() && SelectedItems.All(i => i.IsValid);
    public bool MultiSelect { get; }
    public SelectionMode SelectionMode { get; }

    internal void ConfirmCurrentSelection()
    {
        _wizard.GoNext();
    }

    private void RestoreSelection(ComplexAttribute? existingAttribute)
    {
        if (existingAttribute == null)
        {
            Items.First().IsSelected = true;
            return;
        }

        var attributes = existingAttribute.Attributes;
        var lastAttribute = attributes.LastOrDefault();
        var selectItems = Items;
        foreach (var domainAttribute in attributes)
        {
            // Matching starts at the top level, and each found item's children become the level
            // searched for the next path element. A missing element stops the walk with nothing
            // selected.
            var targetAttributeViewModel = selectItems.FirstOrDefault(i => i.Attribute == domainAttribute);
            if (targetAttributeViewModel == null)
            {
                break;
            }

            if (targetAttributeViewModel.IsExpandable)
            {
                // Setting IsExpanded raises the change that builds the children, so Items below is
                // filled before the next element is looked up.
                targetAttributeViewModel.IsExpanded = true;
            }

            selectItems = targetAttributeViewModel.Items;
            if (targetAttributeViewModel.Attribute == lastAttribute)
            {
                targetAttributeViewModel.IsSelected = true;
                break;
            }
        }
    }

    private AttributeViewModel BuildAttributeViewModel(DomainAttribute attribute)
    {
        var viewModel = new AttributeViewModel(attribute, _allowedAttributeType, _isComplex);
        // An empty property name makes the weak handler receive every property change of the item.
        PropertyChangedEventManager.AddHandler(viewModel, AttributeViewModel_PropertyChanged, string.Empty);
        return viewModel;
    }

    private void AttributeViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is not AttributeViewModel attributeViewModel) return;

        switch (e.PropertyName)
        {
            case nameof(IsValid):
            case nameof(IsSelected):
                {
                    // Lets anything bound to the page's IsValid re-evaluate after an item's
                    // selection or validity changes.
                    RaisePropertyChanged(nameof(IsValid));
                    break;
                }
            // Only expanding builds children; collapsing is ignored.
            case nameof(IsExpanded) when attributeViewModel.IsExpanded:
                {
                    BuildChildAttributes(attributeViewModel);
                    break;
                }
        }
    }

    private void BuildChildAttributes(AttributeViewModel attributeViewModel)
    {
        // Children already built are kept, so expanding again neither duplicates them nor drops
        // their selection.
        if (attributeViewModel.Items.Any()) return;
        var domainAttribute = attributeViewModel.Attribute;
        // These two guards repeat the class and reference-list conditions of IsExpandable.
        if (domainAttribute.ReferenceClass == null) return;
        if (domainAttribute.ExternalAttribute?.AttributeType == ExternalAttributeType.ReferenceList) return;

        var sortedAttributes = domainAttribute.ReferenceClass.Attributes.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase);
        foreach (var childDomainAttribute in sortedAttributes)
        {
            var childViewModel = BuildAttributeViewModel(childDomainAttribute);
            // Each child gets the same handler, so expanding it later builds the next level in
            // turn.
            attributeViewModel.Items.Add(childViewModel);
        }
    }
}
