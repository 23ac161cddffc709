/*
 * Hosts the complex-attribute page in a wizard. When its action runs, each selected tree node
 * becomes the path of attributes that leads to it. Selecting the empty entry yields a null value,
 * and in single-selection mode only the first selected node is taken.
 */
using solroFen.Studio.Core.Entities.Classes;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes
{
    public class ChooseComplexAttributeWizardViewModel : Wizard.WizardViewModel
    {
        /// <summary>
        /// ExecuteAction fills this list, and a null entry means the empty choice was picked.
        /// </summary>
        public List<ComplexLocalAttribute?> ChosenValues { get; } = new();

        public ChooseComplexAttributeWizardViewModel(IEnumerable<LocalAttribute> attributes,
            ComplexLocalAttribute? existingAttribute, AttributeType allowedAttributeType,
            bool isAddingNewAttributes = false)
        {
            ActionButtonText = Translations.ChooseAccessText;

            var startPageContent = new ChooseComplexAttributePage(new ChooseComplexAttributePageViewModel(attributes,
                existingAttribute, allowedAttributeType, isAddingNewAttributes, this));

            GoToPage(startPageContent);
        }

        public override void ExecuteAction()
        {
            // The list is cleared first so that running the action again never keeps results from
            // an earlier run.
            ChosenValues.Clear();

            if (CurrentPage is not ChooseComplexAttributePage { DataContext: ChooseComplexAttributePageViewModel page})
            {
                return;
            }

            if (page is Wizard.IValidatingWizardPage { IsValid: false })
            {
                return;
            }

            foreach (var selectedItem in page.AllItems.Where(i => i.IsSelected))
            {
                // The node's ancestors are taken with the selected node in front, then reversed so
                // the selected node ends the path.
                var items = selectedItem.Parents.OfType<AttributeViewModel>().Prepend(selectedItem).Reverse();
                if (items.OfType<EmptyAttributeViewModel>().Any())
                {
                    ChosenValues.Add(null);
                }
                else
                {
                    var attributes = new ComplexLocalAttribute
                    {
                        Attributes = items.Select(i => i.Attribute).ToArray()
                    };

                    ChosenValues.Add(attributes);
                }

                // Single mode stops after one value.
                if (page.SelectionMode == SelectionMode.Single)
                {
                    return;
                }
            }
        }
    }
}
