using System.Windows;

namespace solroFen.Studio.Core.Contract.AttachedBehaviors
{
	/// <summary>
	/// Marks an element while something is dragged over it, so styles can show the drop target.
	/// </summary>
	public static class DragDropBehavior
	{
		public static readonly DependencyProperty IsDraggingProperty =
			DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(DragDropBehavior), new PropertyMetadata(false));

		public static bool GetIsDragging(DependencyObject element) => (bool)element.GetValue(IsDraggingProperty);

		public static void SetIsDragging(DependencyObject element, bool value) => element.SetValue(IsDraggingProperty, value);
	}
}
