/*
 * Validates the entity shown in a PropertyExplorerViewModel and spreads the resulting issues over
 * its rows. UpdateAsync picks the entity, which exists only when exactly one element is selected,
 * moves the PropertyChanged subscription to it and then calls UpdateCoreAsync. That method
 * validates, stores Issues and hands each property row and custom property the issues that name
 * it. Any later property change on the tracked entity reruns the same validation and distribution.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Properties.CustomProperties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Properties
{
    public class ValidationManager : ObservableObject
    {
        private PropertyExplorerViewModel _explorer;
        private readonly IValidator _validator;
        private Entity? _entity;
        private ValidationIssue[] _issues;

        public ValidationManager(PropertyExplorerViewModel explorer, IValidator validator)
        {
            _explorer = explorer;
            _validator = validator;
            _issues = System.Array.Empty<ValidationIssue>();
        }

        public Entity? Entity
        {
            get => _entity;
            private set => SetProperty(ref _entity, value);
        }

        public ValidationIssue[] Issues
        {
            get => _issues;

            set
            {
                // NameIssues is computed, so its change is announced only when Issues really
                // changed.
                if (SetProperty(ref _issues, value))
                {
                    RaisePropertyChanged(nameof(NameIssues));
                }
            }
        }

        /// <summary>
        /// Keeps issues whose analyzer targets the entity's Id or Name property.
        /// </summary>
        public ValidationIssue[] NameIssues => Issues
            .Where(i => i.Analyzer.PropertyName is nameof(Entity.Id) or nameof(Entity.Name))
            .ToArray();

        public ValidationIssue? FirstNameIssue => NameIssues.FirstOrDefault();

        public async Task UpdateAsync()
        {
            // Unhooks the previous entity first so edits to it no longer trigger validation.
            if (Entity != null)
            {
                Entity.PropertyChanged -= Entity_PropertyChanged;
            }

            // Zero or several selected elements give a null entity; for example, with two
            // selected, Issues becomes empty and every row's issues are cleared.
            Entity = _explorer.SelectedElements.Count == 1 ? _explorer.SelectedElements[0].Entity : null;

            if (Entity != null)
            {
                Entity.PropertyChanged += Entity_PropertyChanged;
            }

            await UpdateCoreAsync();
        }

        private async Task UpdateCoreAsync()
        {
            if (Entity == null)
            {
                Issues = System.Array.Empty<ValidationIssue>();
            }
            else
            {
                // ToArray gives the manager its own array, separate from the one the validator
                // returned.
                ValidationIssue[] issues = await _validator.ValidateAsync(Entity);
                Issues = issues.ToArray();
            }

            DistributeIssuesToProperties();
        }

        /// <summary>
        /// Any property change on the entity, whatever its name, reruns full validation and
        /// redistribution.
        /// </summary>
        private async void Entity_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            await UpdateCoreAsync();
        }

        private void DistributeIssuesToProperties()
        {
            // Property rows match by exact equality of the analyzer's PropertyName with the row's
            // PropertyPath; a row with no match gets an empty array, which clears earlier issues.
            foreach (PropertyViewModel property in _explorer.Items)
            {
                property.Issues = Issues
                    .Where(i => i.Analyzer.PropertyName == property.PropertyPath)
                    .ToArray();
            }

            foreach (CustomPropertyViewModel customProperty in _explorer.CustomProperties.Items)
            {
                customProperty.Issues = Issues
                    .Where(i => i.PropertyName == customProperty.Name || i.Analyzer.PropertyName == customProperty.Name)
                    .ToArray();
            }
        }
    }
}
