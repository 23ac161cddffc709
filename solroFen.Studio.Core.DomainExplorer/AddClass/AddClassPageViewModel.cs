/*
 * Produces the list of external classes that can still be added to the active solution and tracks
 * whether any is chosen. It takes all classes from the external class manager, removes those
 * already referenced by a class of the active solution (matched by Id), and wraps the rest in item
 * view models sorted by name without regard to case. Multi-select or single-select mode and the
 * matching subtitle are fixed at construction. Item IsSelected changes re-raise IsValid, and a
 * confirm calls the wizard's GoNext.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.External;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    public class AddClassPageViewModel : HierarchyObject<ExternalClassViewModel>, IValidatingWizardPage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Source of every external class offered on this page.
        /// </summary>
        private readonly IExternalClassManager _externalClassManager;
        private readonly Workspace _workspace;
        private readonly WizardViewModel _wizard;

        public AddClassPageViewModel(IExternalClassManager externalClassManager, Workspace workspace, WizardViewModel wizard, bool allowMultiSelect = true)
        {
            _externalClassManager = externalClassManager;
            _workspace = workspace;
            _wizard = wizard;

            // Extended allows several classes to be picked; Single limits the choice to one, with
            // the subtitle worded to match.
            SelectionMode = allowMultiSelect ? SelectionMode.Extended : SelectionMode.Single;
            Subtitle = allowMultiSelect ? Properties.Translations.ChooseClassesSubtitle : Properties.Translations.ChooseClassSubtitle;

            // externalen hinzufügen
            IEnumerable<ExternalClass> classesInSolution = (_workspace.ActiveSolution?.Classes.ToArray() ?? Array.Empty<DomainClass>()).Where(sc => sc.ExternalClass != null).Select(sc => sc.ExternalClass);
            // With no active solution the exclusion set is empty and every external class is
            // offered; for classes with Ids 1, 2, 3 where the solution already uses 2, only 1 and
            // 3 appear.
            IEnumerable<ExternalClass> externalClasses = _externalClassManager.GetExternalClasses().Except(classesInSolution, new ExternalClassEqualityComparer());

            // Ordinal case-insensitive ordering puts "apple" and "Apple" together regardless of
            // culture.
            foreach (ExternalClass externalClass in externalClasses.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase))
            {
                ExternalClassViewModel newClassViewModel = new (externalClass);
                // The handler lets IsValid follow the selection, since IsValid has no setter of
                // its own.
                newClassViewModel.PropertyChanged += ClassViewModel_PropertyChanged;

                Items.Add(newClassViewModel);
            }
        }

        /// <summary>
        /// Fixed in the constructor; the getter-only property cannot change afterward.
        /// </summary>
        public System.Windows.Controls.SelectionMode SelectionMode { get; }
        
        public string Subtitle { get; }
        
        #endregion

        #region IValidatingWizardPage Members

        /// <summary>
        /// True once any item anywhere in AllItems is selected.
        /// </summary>
        public override bool IsValid => AllItems.Any(i => i.IsSelected);

        /// <summary>
        /// Called from the page's double-click handler; the wizard moves on without a separate
        /// check here.
        /// </summary>
        internal void ConfirmCurrentSelection()
        {
            // confirm
            _wizard.GoNext();
        }

        private void ClassViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on an item do not affect validity and are ignored.
            if (e.PropertyName == nameof(ExternalClassViewModel.IsSelected))
            {
                RaisePropertyChanged(nameof(IsValid));
            }
        }

        #endregion
    }
}
