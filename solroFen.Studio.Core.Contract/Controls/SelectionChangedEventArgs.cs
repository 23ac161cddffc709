using System;
using System.Collections;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// Carries the whole selection of a <see cref="StudioTreeView"/> after it changed: the selected
	/// TreeViewItem containers.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		public SelectionChangedEventArgs(IList selectedItems)
		{
			SelectedItems = selectedItems;
		}

		public IList SelectedItems { get; }
	}
}
