/*
 * Serves as the abstract base for one inspector row that shows a single property path across one
 * or more inspected sources. The constructor stores the row's metadata, creates a PropertyMonitor
 * per source for PropertyPath, subscribes to each, and then calls the derived UpdateValue so the
 * row starts with a computed value. Later, each monitor Value change calls UpdateValue again
 * unless a derived class has cleared _listeningToChanges while it writes. CleanUp undoes the
 * monitor subscriptions and disposes the monitors.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace solroFen.Studio.Core.Properties
{
    public abstract class PropertyViewModel : HierarchyObject<PropertyViewModel>
    {
        protected readonly ISelector _selector;
        protected readonly IPropertyTemplateManager _templateManager;
        /// <summary>
        /// Holds one monitor per entry in Sources, all watching PropertyPath; derived rows read
        /// each monitor's Value to build what is shown.
        /// </summary>
        protected readonly List<PropertyMonitor> _monitors = new List<PropertyMonitor>();
        /// <summary>
        /// Derived rows clear this while they write to the sources, so the notifications their own
        /// write causes do not re-enter UpdateValue for every source.
        /// </summary>
        protected bool _listeningToChanges = true;
        private bool _isCategoryExpanded;
        /// <summary>
        /// Starts empty and is replaced from outside when validation issues are matched to this
        /// row's PropertyPath.
        /// </summary>
        private ValidationIssue[] _issues = System.Array.Empty<ValidationIssue>();

        public PropertyViewModel(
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
            string icon)

        {
            _selector = selector;
            _templateManager = templateManager;

            PropertyPath = propertyPath;
            Name = name;
            Description = description;
            Priority = priority;
            Category = category;
            Type = type;
            Sources = sources;

            ShowLabel = showLabel;
            IsVertical = isVertical;
            IsVisible = isVisible;
            IsEnabled = isEnabled;
            Icon = icon;

            IsExpanded = true;

            BuildMonitors();
            // Runs before any derived constructor body, so overrides see their own fields still
            // unset at this point and must cope with that.
            UpdateValue();
        }

        public IInspectable[] Sources { get; }
        public string PropertyPath { get; }
        public string Description { get; }
        public int Priority { get; }
        public PropertyCategory Category { get; }
        public Type Type { get; }
        public bool ShowLabel { get; }
        public bool IsVertical { get; }
        public bool IsVisible { get; }
        public bool IsEnabled { get; }
        public string Icon { get; }
        public ValidationIssue[] Issues
        {
            get => _issues;
            set => SetProperty(ref _issues, value);
        }
        public bool IsCategoryExpanded
        {
            get => _isCategoryExpanded;
            set => SetProperty(ref _isCategoryExpanded, value);
        }
        /// <summary>
        /// Only vertical rows can expand, and ExpanderVisibility follows from this value.
        /// </summary>
        public bool CanExpand => IsVertical;
        public Visibility ExpanderVisibility => CanExpand ? Visibility.Visible : Visibility.Collapsed;

        private void BuildMonitors()
        {
            foreach (IInspectable source in Sources)
            {
                PropertyMonitor monitor = new PropertyMonitor(source, PropertyPath);
                _monitors.Add(monitor);
                monitor.PropertyChanged += Monitor_PropertyChanged;
            }
        }

        private void Monitor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_listeningToChanges)
            {
                return;
            }

            // Changes to any other monitor property are ignored.
            if (e.PropertyName == nameof(PropertyMonitor.Value))
            {
                UpdateValue();
            }
        }

        protected abstract void UpdateValue();

        /// <summary>
        /// Detaches this row from each monitor and disposes it; overrides should call the base so
        /// this still happens.
        /// </summary>
        public virtual void CleanUp()
        {
            foreach (PropertyMonitor monitor in _monitors)
            {
                monitor.PropertyChanged -= Monitor_PropertyChanged;
                monitor.Dispose();
            }
        }
    }
}
