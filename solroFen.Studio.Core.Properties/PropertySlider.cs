/*
 * Slider that re-raises thumb drag start and completion as its own events and carries two extra
 * dependency properties, ShowDiffFallback and DiffFallback, with default metadata.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace solroFen.Studio.Core.Properties
{
    public class PropertySlider : Slider
    {
        #region Events

        /// <summary>
        /// Plain CLR events rather than routed ones, raised with the slider as sender after the
        /// base handling has run.
        /// </summary>
        public event DragStartedEventHandler? DragStarted;
        public event DragCompletedEventHandler? DragCompleted;

        #endregion
        
        #region Dependency Properties

        public static readonly DependencyProperty ShowDiffFallbackProperty =
            DependencyProperty.Register(
                nameof(ShowDiffFallback),
                typeof(bool),
                typeof(PropertySlider),
                new UIPropertyMetadata());

        public static readonly DependencyProperty DiffFallbackProperty =
            DependencyProperty.Register(
                nameof(DiffFallback),
                typeof(object),
                typeof(PropertySlider),
                new UIPropertyMetadata());

        #endregion

        #region Properties

        public bool ShowDiffFallback
        {
            get => (bool)GetValue(ShowDiffFallbackProperty);
            // SetCurrentValue changes the effective value without replacing a binding or other
            // value source already set on the property, so templates can bind these properties and
            // still have code set them.
            set => SetCurrentValue(ShowDiffFallbackProperty, value);
        }

        public object? DiffFallback
        {
            get => GetValue(DiffFallbackProperty);
            set => SetCurrentValue(DiffFallbackProperty, value);
        }
        #endregion

        #region Public Methods

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);
            DragStarted?.Invoke(this, e);
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            DragCompleted?.Invoke(this, e);
        }

        #endregion
    }
}
