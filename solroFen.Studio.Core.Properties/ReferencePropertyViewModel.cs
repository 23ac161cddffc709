/*
 * Edits a property whose value on each source is an IReference, showing them through one
 * Reference<Entity>. UpdateValue reads the distinct source references: if they all point to the
 * same entity, that entity is shown; if they differ, nothing is shown and ShowDiffFallback is set.
 * When the user changes Reference.ReferencedItem, the new item is written to every distinct source
 * reference inside one BeginSettingValues/EndSettingValues pair, and the row re-reads. The flags
 * _isUpdatingValue and _isWritingValue keep these two directions from triggering each other.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace solroFen.Studio.Core.Properties
{
    public class ReferencePropertyViewModel : PropertyViewModel
    {
        private bool _isUpdatingValue;
        private bool _isWritingValue;
        private bool _showDiffFallback;
        private bool _isInteractive;

        public ReferencePropertyViewModel(
            ISelector selector,
            IPropertyTemplateManager templateManager,
            string propertyPath,
            string name,
            string description,
            int priority,
            PropertyCategory category,
            Type type,
            IInspectable[] sources,
            bool showLabel,
            bool isVertical,
            bool isVisible,
            bool isEnabled,
            bool isInteractive,
            string icon)
            : base(selector, templateManager, propertyPath, name, description, priority, category, type, sources, showLabel, isVertical, isVisible, isEnabled, icon)
        {
            IsInteractive = isInteractive;

            // SelectObject is handed to the Reference; it asks the first source reference to do
            // the selecting.
            Reference = new Reference<Entity>(SelectObject);

            // A weak subscription through PropertyChangedEventManager, filtered to ReferencedItem,
            // so the Reference does not keep this row alive.
            PropertyChangedEventManager.AddHandler(Reference, Reference_ReferencedItemChanged, nameof(Reference.ReferencedItem));

            // Distinct gives a reference shared by several sources only one handler; only
            // references that also raise PropertyChanged can be watched.
            foreach (INotifyPropertyChanged reference in _monitors
                .Select(m => m.Value)
                .Distinct()
                .OfType<IReference>()
                .OfType<INotifyPropertyChanged>())
            {
                PropertyChangedEventManager.AddHandler(reference, Selection_ReferencedItemChanged, nameof(Reference.ReferencedItem));
            }

            // Needed because the base constructor's UpdateValue ran while Reference was still null
            // and returned early.
            UpdateValue();
        }

        public bool ShowDiffFallback
        {
            get => _showDiffFallback;
            private set => SetProperty(ref _showDiffFallback, value);
        }
        public bool IsInteractive
        {
            get => _isInteractive;
            set => SetProperty(ref _isInteractive, value);
        }
        public Reference<Entity> Reference { get; }

        private void Selection_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
        {
            UpdateValue();
        }

        /// <summary>
        /// Ignores its entity argument. It throws when no monitor value is an IReference; otherwise
        /// it returns the first distinct reference's Select result.
        /// </summary>
        private SelectResult<Entity> SelectObject(Entity entity)
        {
            IEnumerable<IReference> references = _monitors
                .Select(m => m.Value)
                .Distinct()
                .OfType<IReference>();

            if (!references.Any())
            {
                throw new Exception("There were no references to choose from.");
            }

            SelectResult<Entity> result = references.First().Select();

            return result;
        }

        private void Reference_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Skips changes made by UpdateValue itself or by the loop below, which would otherwise
            // write back to the sources again.
            if (_isUpdatingValue || _isWritingValue)
            {
                return;
            }

            _isWritingValue = true;
            IEnumerable<IReference> references = _monitors
                .Select(m => m.Value)
                .Distinct()
                .OfType<IReference>();

            // Bracketing the loop lets the inspector treat every source's write as one batch.
            _selector.Inspector.BeginSettingValues();
            foreach (IReference reference in references)
            {
                reference.ReferencedItem = Reference.ReferencedItem;
            }
            _selector.Inspector.EndSettingValues();

            _isWritingValue = false;

            // Re-reads the sources so the shown value and ShowDiffFallback reflect what was
            // actually written.
            UpdateValue();
        }

        protected override void UpdateValue()
        {
            if (_isWritingValue)
            {
                return;
            }

            // True only during the call from the base constructor, before this class has created
            // Reference.
            if (Reference == null)
            {
                return;
            }

            // Setting Reference.ReferencedItem below raises Reference_ReferencedItemChanged, which
            // sees this flag and returns without writing.
            _isUpdatingValue = true;
            IEnumerable<IReference> references = _monitors
                .Select(m => m.Value)
                .OfType<IReference>()
                .Distinct();

            if (!references.Any())
            {
                ShowDiffFallback = false;
                Reference.ReferencedItem = null;
                return;
            }
            else
            {
                // A null ReferencedItem counts as its own value. For example, sources pointing to
                // A, A and B give the distinct set {A, B}, so the count is 2 and the diff fallback
                // is shown.
                IEnumerable<Entity?> distinct = references.Select(s => s.ReferencedItem).Distinct();

                if (distinct.Count() == 1)
                {
                    ShowDiffFallback = false;
                    Reference.ReferencedItem = distinct.First();
                }
                else
                {
                    ShowDiffFallback = true;
                    Reference.ReferencedItem = null;
                }
            }

            _isUpdatingValue = false;
        }
    }
}
