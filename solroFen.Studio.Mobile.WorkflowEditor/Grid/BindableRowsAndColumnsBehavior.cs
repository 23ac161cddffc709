/*
 * Mirrors two bindable observable lists of row and column definitions into the attached WPF Grid's
 * own RowDefinitions and ColumnDefinitions. Setting Rows or Columns unhooks the previous list and
 * takes its entries out of the grid, then hooks the new list. OnAttached copies whatever the lists
 * already hold, and the CollectionChanged handlers replay later adds, removals, moves and resets.
 * The grid collections are cached in two fields between attach and detach, and every sync path
 * checks them for null, so list changes outside that window do nothing.
 */
using Microsoft.Xaml.Behaviors;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Mobile.WorkflowEditor.Grid
{
    public class BindableRowsAndColumnsBehavior : Behavior<System.Windows.Controls.Grid>
    {
        /// <summary>
        /// The grid's own definition collections, set in OnAttached and set back to null in
        /// OnDetaching.
        /// </summary>
        private RowDefinitionCollection _rows;
        private ColumnDefinitionCollection _columns;

        /// <summary>
        /// Registered with a change callback so that swapping the whole list, not just editing it,
        /// resyncs the grid.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register(
            "Rows",
            typeof(ObservableCollection<RowDefinition>),
            typeof(BindableRowsAndColumnsBehavior), new FrameworkPropertyMetadata(OnRowsPropertyChanged));

        public ObservableCollection<RowDefinition> Rows
        {
            get => (ObservableCollection<RowDefinition>)GetValue(RowsProperty);
            set => SetValue(RowsProperty, value);
        }

        private static void OnRowsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is not BindableRowsAndColumnsBehavior behavior)
            {
                return;
            }

            // Entries of the replaced list are removed from the grid and its handler is unhooked,
            // so later edits to that list no longer reach the grid.
            if (e.OldValue is ObservableCollection<RowDefinition> oldSeries)
            {
                foreach (var row in oldSeries)
                {
                    behavior._rows?.Remove(row);
                }

                oldSeries.CollectionChanged -= behavior.OnRowsChanged;
            }

            if (e.NewValue is ObservableCollection<RowDefinition> newSeries)
            {
                foreach (var row in newSeries)
                {
                    // A list set before attaching is not copied here because _rows is still null;
                    // OnAttached copies it instead.
                    behavior._rows?.Add(row);
                }

                // Subscribed even before attaching; until then OnRowsChanged finds _rows null and
                // returns without effect.
                newSeries.CollectionChanged += behavior.OnRowsChanged;
            }
        }

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns",
            typeof(ObservableCollection<ColumnDefinition>),
            typeof(BindableRowsAndColumnsBehavior), new FrameworkPropertyMetadata(OnColumnsPropertyChanged));

        public ObservableCollection<ColumnDefinition> Columns
        {
            get => (ObservableCollection<ColumnDefinition>)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        private static void OnColumnsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is not BindableRowsAndColumnsBehavior behavior)
            {
                return;
            }

            if (e.OldValue is ObservableCollection<ColumnDefinition> oldSeries)
            {
                foreach (var column in oldSeries)
                {
                    behavior._columns?.Remove(column);
                }

                oldSeries.CollectionChanged -= behavior.OnColumnsChanged;
            }

            if (e.NewValue is ObservableCollection<ColumnDefinition> newSeries)
            {
                foreach (var column in newSeries)
                {
                    behavior._columns?.Add(column);
                }

                newSeries.CollectionChanged += behavior.OnColumnsChanged;
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Entries already in the bound lists are pushed into the grid here, so lists bound
            // before attaching show at once.
            _rows = AssociatedObject.RowDefinitions;
            _columns = AssociatedObject.ColumnDefinitions;
            foreach (var row in Rows ?? Enumerable.Empty<RowDefinition>())
            {
                _rows.Add(row);
            }

            foreach (var column in Columns ?? Enumerable.Empty<ColumnDefinition>())
            {
                _columns.Add(column);
            }
        }

        private void OnRowsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // ObservableCollection.Clear raises Reset without OldItems, so the grid cannot drop
            // entries one by one and is emptied instead.
            if (_rows == null || e.Action == NotifyCollectionChangedAction.Reset)
            {
                _rows?.Clear();
                return;
            }

            // Removals run before additions so a Replace or Move swaps the entry without the grid
            // holding it twice; additions go in at the list's index so both keep the same order.
            foreach (var row in e.OldItems?.OfType<RowDefinition>() ?? Array.Empty<RowDefinition>())
            {
                _rows.Remove(row);
            }

            // Example: for a Move of the first of rows A,B,C to index 2, A is removed giving B,C,
            // then inserted at 2 giving B,C,A, matching the list.
            var index = e.NewStartingIndex;
            foreach (var row in e.NewItems?.OfType<RowDefinition>() ?? Array.Empty<RowDefinition>())
            {
                _rows.Insert(index++, row);
            }
        }

        private void OnColumnsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Same sync as OnRowsChanged, applied to columns.
            if (_columns == null || e.Action == NotifyCollectionChangedAction.Reset)
            {
                _columns?.Clear();
                return;
            }

            foreach (var row in e.OldItems?.OfType<ColumnDefinition>() ?? Array.Empty<ColumnDefinition>())
            {
                _columns.Remove(row);
            }

            // An Add at the end of a two-column list has NewStartingIndex 2, so the new column
            // goes in at grid index 2.
            var index = e.NewStartingIndex;
            foreach (var row in e.NewItems?.OfType<ColumnDefinition>() ?? Array.Empty<ColumnDefinition>())
            {
                _columns.Insert(index++, row);
            }
        }

        protected override void OnDetaching()
        {
            // Only the cached collections are released; definitions already in the grid stay
            // there, and the list handlers stay hooked but do nothing while the fields are null.
            base.OnDetaching();
            _rows = null;
            _columns = null;
        }
    }
}
