/*
 * Starts a drag-and-drop copy of a toolbox item. The mouse-down handler records where the press
 * began, the move handler compares the pointer against it, and the mouse-up handler or a started
 * drag clears it again. The dragged data is the item's Prototype.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Toolbox
{
	public partial class Toolbox : UserControl
	{
		private readonly ToolboxViewModel _viewModel;
		private Point? _dragStart;

		public Toolbox(ToolboxViewModel viewModel)
		{
			InitializeComponent();
			_viewModel = viewModel;
			DataContext = _viewModel;
		}

		private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			_dragStart = e.GetPosition(this);
		}

		private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			_dragStart = null;
		}

		private void Grid_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton != MouseButtonState.Pressed || !_dragStart.HasValue)
			{
				return;
			}

			var position = e.GetPosition(this);
			var distance = _dragStart.Value - position;

			// A drag starts only once movement on either axis exceeds the system minimum, so an
			// ordinary click never starts one.
			if (Math.Abs(distance.X) > SystemParameters.MinimumHorizontalDragDistance
			    || Math.Abs(distance.Y) > SystemParameters.MinimumVerticalDragDistance)
			{
				if (sender is FrameworkElement element && element.DataContext is ToolboxItemViewModel item)
				{
					var data = new DataObject(DataFormats.Serializable, item.Prototype);
					DragDrop.DoDragDrop(element, data, DragDropEffects.Copy);
					// DoDragDrop returns only when the drop ends, and clearing the start point
					// keeps the same press from starting a second drag.
					_dragStart = null;
				}
			}
		}
	}
}
