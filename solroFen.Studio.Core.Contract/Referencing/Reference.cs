using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Entities;
using System;
using System.Linq;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Referencing
{
	/// <summary>
	/// A property that points at an item of type T; <see cref="SelectCommand"/> picks another one
	/// through the select function, which gets the current item.
	/// </summary>
	public class Reference<T> : ObservableObject, IReference where T : Entity
	{
		private readonly Func<T?, SelectResult<T>> _select;
		private T? _referencedItem;
		private string? _icon;

		public Reference(Func<T?, SelectResult<T>> select, T? referencedItem = null, string? icon = null)
		{
			_select = select;
			_referencedItem = referencedItem;
			_icon = icon;
			SelectCommand = new Command(() => Select());
		}

		public T? ReferencedItem
		{
			get => _referencedItem;
			set
			{
				if (SetProperty(ref _referencedItem, value))
				{
					OnReferencedItemChanged();
				}
			}
		}

		public string? Icon
		{
			get => _icon;
			protected set => SetProperty(ref _icon, value);
		}

		public ICommand SelectCommand { get; }

		Entity? IReference.ReferencedItem
		{
			get => ReferencedItem;
			set => ReferencedItem = value as T;
		}

		/// <summary>
		/// Opens the picker and points at the first chosen item, or at nothing for the Empty
		/// choice; a cancelled picker changes nothing.
		/// </summary>
		public SelectResult<T> Select()
		{
			var result = _select(ReferencedItem);
			if (!result.IsCanceled)
			{
				ReferencedItem = result.Result.FirstOrDefault();
			}

			return result;
		}

		SelectResult<Entity> IReference.Select()
		{
			var result = _select(ReferencedItem);
			return result.IsCanceled
				? SelectResult<Entity>.Canceled
				: new SelectResult<Entity>(result.Result);
		}

		protected virtual void OnReferencedItemChanged()
		{
		}
	}
}
