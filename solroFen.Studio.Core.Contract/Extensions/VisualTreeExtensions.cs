using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace solroFen.Studio.Core.Contract.Extensions
{
	/// <summary>
	/// Walks the visual tree up and down.
	/// </summary>
	public static class VisualTreeExtensions
	{
		/// <summary>
		/// Gets the nearest parent of type T, or the element itself when includeSelf is set and it
		/// is a T; null if there is none. Elements outside the visual tree (such as text
		/// elements) are left through their logical parent.
		/// </summary>
		public static T? FindAncestor<T>(this DependencyObject element, bool includeSelf = false) where T : DependencyObject
		{
			var current = includeSelf ? element : GetParent(element);
			while (current != null)
			{
				if (current is T found)
				{
					return found;
				}

				current = GetParent(current);
			}

			return null;
		}

		/// <summary>
		/// Gets the first descendant of type T, searching depth first; null if there is none.
		/// </summary>
		public static T? FindVisualChild<T>(this DependencyObject element) where T : DependencyObject
		{
			foreach (var child in element.FindVisualChildren<T>())
			{
				return child;
			}

			return null;
		}

		/// <summary>
		/// Gets every descendant of type T, depth first; the element itself is not included.
		/// </summary>
		public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
		{
			if (element is not Visual && element is not System.Windows.Media.Media3D.Visual3D)
			{
				yield break;
			}

			var count = VisualTreeHelper.GetChildrenCount(element);
			for (var i = 0; i < count; i++)
			{
				var child = VisualTreeHelper.GetChild(element, i);
				if (child is T found)
				{
					yield return found;
				}

				foreach (var descendant in child.FindVisualChildren<T>())
				{
					yield return descendant;
				}
			}
		}

		private static DependencyObject? GetParent(DependencyObject element)
		{
			if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
			{
				return VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
			}

			return LogicalTreeHelper.GetParent(element);
		}
	}
}
