using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Enums
{
	/// <summary>
	/// The values of an enum to choose from, one item per value however many names the enum gives
	/// it, with the chosen one. The factory describes each value (by default with its name), the
	/// filter leaves values out, and the template selector, if any, shows the items.
	/// </summary>
	public class EnumViewModel<T> : ObservableObject where T : struct, Enum
	{
		private EnumItem<T>? _selectedItem;

		public EnumViewModel(Func<T, EnumItem<T>>? factory = null, Predicate<T>? filter = null)
		{
			factory ??= value => new EnumItem<T> { Value = value, Description = value.ToString() };

			Items = Enum.GetValues<T>()
				.Distinct()
				.Where(value => filter?.Invoke(value) ?? true)
				.Select(factory)
				.ToList();
		}

		public EnumViewModel(Func<T, EnumItem<T>>? factory, Predicate<T>? filter, DataTemplateSelector? selector)
			: this(factory, filter)
		{
			ItemTemplateSelector = selector;
		}

		public IReadOnlyList<EnumItem<T>> Items { get; }

		public EnumItem<T>? SelectedItem
		{
			get => _selectedItem;
			set => SetProperty(ref _selectedItem, value);
		}

		public DataTemplateSelector? ItemTemplateSelector { get; }
	}
}
