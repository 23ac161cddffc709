using System.Windows.Controls;
using System.Windows.Data;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// The search field above lists and trees. Unless its Text is bound otherwise, it writes to the
	/// SearchString of its DataContext on every key stroke, which filters a
	/// <see cref="HierarchyObject{T}"/>.
	/// </summary>
	public class SearchBox : TextBox
	{
		public SearchBox()
		{
			// Set before XAML attributes are applied, so a binding in the XAML replaces it.
			SetBinding(TextProperty, new Binding(nameof(HierarchyObject<object>.SearchString))
			{
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
			});
		}
	}
}
