/*
 * Wizard with a single attribute-choosing page. When its action runs, it turns each selected item
 * into a ComplexAttribute that holds the path from the top-level attribute down to that item, and
 * collects these in ChosenValues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.Domain;
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

public class ChooseAttributeWizardViewModel : WizardViewModel
{
    public List<ComplexAttribute?> ChosenValues { get; } = [];

    public ChooseAttributeWizardViewModel(IEnumerable<DomainAttribute> attributes, ComplexAttribute? existingAttribute, AttributeType allowedAttributeType, bool isAddingNewAttributes = false, bool isComplex = true)
    {
        ActionButtonText = Translations.ChooseAccessText;
        var page = new ChooseAttributePage(new ChooseAttributePageViewModel(this, attributes, existingAttribute, allowedAttributeType, isAddingNewAttributes, isComplex));
        GoToPage(page);
    }

    public override void ExecuteAction()
    {
        // Cleared first, so a refused action leaves an empty list rather than an earlier result.
        ChosenValues.Clear();
        if (CurrentPage is not ChooseAttributePage page) return;
        if (page.DataContext is not ChooseAttributePageViewModel viewModel) return;
        if (viewModel is IValidatingWizardPage { IsValid: false }) return;

        foreach (var attributeViewModel in viewModel.AllItems.Where(i => i.IsSelected))
        {
            // Prepending the item and reversing gives root-first order, the same order
            // RestoreSelection walks.
            var attributePath = attributeViewModel.Parents.OfType<AttributeViewModel>().Prepend(attributeViewModel).Reverse();
            if (attributePath.OfType<EmptyAttributeViewModel>().Any())
            {
                // A path through the Empty item stands for no attribute and is stored as null.
                ChosenValues.Add(null);
            }
            else
            {
                var attributes = attributePath.Select(i => i.Attribute).ToArray();
                var complexAttribute = new ComplexAttribute { Attributes = attributes };
                ChosenValues.Add(complexAttribute);
            }

            // In single mode only the first selected item is kept.
            if (viewModel.SelectionMode == SelectionMode.Single)
            {
                return;
            }
        }
    }
}
