/*
 * Builds the selectable attribute list for one domain class and reports whether at least one
 * attribute is chosen. It offers the attributes of the class's external class, minus those the
 * domain class already links to, sorted by name without regard to case. It watches each item's
 * IsSelected change to refresh IsValid, and a confirm goes straight to the wizard's next step.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.DomainExplorer.AddClass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.DomainExplorer.AddAttribute
{
    public class AddAttributePageViewModel : HierarchyObject<ExternalAttributeViewModel>, IValidatingWizardPage
    {
        /// <summary>
        /// The wizard that owns this page; confirming a selection calls GoNext on it.
        /// </summary>
        private readonly WizardViewModel _wizard;

        public AddAttributePageViewModel(DomainClassViewModel domainClassViewModel, WizardViewModel wizard)
        {
            _wizard = wizard;

            // externalen hinzufügen
            IEnumerable<ExternalAttribute> attributesInCurrent = domainClassViewModel.DomainClass.Attributes.Where(a=> a.ExternalAttribute!= null).Select(a=> a.ExternalAttribute);
            // Stays empty when the domain class has no external class, so the page then offers no
            // items and IsValid can never become true.
            IEnumerable<ExternalAttribute> externalAttributes = Array.Empty<ExternalAttribute>();

            if (domainClassViewModel.DomainClass.ExternalClass != null)
            {
                externalAttributes = domainClassViewModel.DomainClass.ExternalClass.Attributes;
            }
            
            
            // Except uses ExternalAttribute's default equality and also drops duplicates; for
            // external attributes b, A, c with c already linked, the items are A then b.
            foreach (ExternalAttribute? externalAttribute in externalAttributes.Except(attributesInCurrent).OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase))
            {
                ExternalAttributeViewModel newAttributeViewModel = new (externalAttribute);
                // Subscribing here is the only way the page learns of selection changes, since
                // IsValid is computed and has no setter to raise from.
                newAttributeViewModel.PropertyChanged += AttributeViewModel_PropertyChanged;

                Items.Add(newAttributeViewModel);
            }
        }

        /// <summary>
        /// Checks AllItems rather than Items, so the check covers the whole hierarchy.
        /// </summary>
        public override bool IsValid => AllItems.Any(i => i.IsSelected);

        internal void ConfirmCurrentSelection()
        {
            // confirm
            _wizard.GoNext();
        }
        
        private void AttributeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields only "IsSelected", so this test matches the attribute item's property
            // of the same name.
            if (e.PropertyName == nameof(ExternalClassViewModel.IsSelected))
            {
                RaisePropertyChanged(nameof(IsValid));
            }
        }
    }
}
