using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// Shows the item of a <see cref="Referencing.Reference{T}"/> (its DataContext) with a button
	/// that picks another one.
	/// </summary>
	public class ReferenceControl : Control
	{
		static ReferenceControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ReferenceControl), new FrameworkPropertyMetadata(typeof(ReferenceControl)));
		}
	}
}
