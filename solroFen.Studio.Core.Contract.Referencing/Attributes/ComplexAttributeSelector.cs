/*
 * Opens the complex-attribute wizard as a modal window and returns the chosen paths, or Canceled
 * when the dialog is not confirmed.
 */
using System;
using System.Collections.Generic;
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes
{
    public class ComplexAttributeSelector
    {
        private readonly Func<IEnumerable<LocalAttribute>> _action;
        private readonly AttributeType _allowedAttributeType;

        public ComplexAttributeSelector(Func<IEnumerable<LocalAttribute>> action, AttributeType allowedAttributeType = AttributeType.All)
        {
            _action = action;
            _allowedAttributeType = allowedAttributeType;
        }

        public SelectResult<ComplexLocalAttribute> SelectComplexAttribute(ComplexLocalAttribute? existingItem)
        {
            // The delegate runs on each call, so the wizard sees the attributes as they are at
            // that moment. Adding mode is left at its default, which gives single selection with
            // an empty entry.
            var attributeWizard = new ChooseComplexAttributeWizardViewModel(_action.Invoke(), existingItem, _allowedAttributeType);
            var wizardWindow = new Wizard.WizardWindow
            {
                DataContext = attributeWizard
            };
            // ShowDialog returns a nullable bool, and both false and null count as cancel.
            var result = wizardWindow.ShowDialog() == true;

            if (result)
            {
                return new SelectResult<ComplexLocalAttribute>(attributeWizard.ChosenValues);
            }

            return SelectResult<ComplexLocalAttribute>.Canceled;
        }
    }
}
