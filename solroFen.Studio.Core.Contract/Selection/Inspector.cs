using solroFen.Studio.Core.Contract.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// Base of the inspectors: sets property values by their path, renames through the Name
	/// property, and deletes through <see cref="DeleteCommand"/>, whose parameter is the list of
	/// inspectables to delete. Nothing can be renamed or deleted unless a subclass allows it.
	/// </summary>
	public class Inspector : ObservableObject, IInspector
	{
		public Inspector()
		{
			DeleteCommand = new Command<IEnumerable<IInspectable>>(
				inspectables => Delete(inspectables ?? []),
				inspectables => CanDelete(inspectables ?? []));
		}

		public virtual bool CanRename => false;

		public virtual string DeleteText => Translations.Delete;

		public ICommand DeleteCommand { get; }

		/// <summary>
		/// Sets the Name property of the element.
		/// </summary>
		public virtual void Rename(IInspectable element, string newName)
		{
			SetValues([element], nameof(IInspectable.Name), newName);
		}

		/// <summary>
		/// Walks the dotted path (a segment may end with an index, as in "Items[2]") on each
		/// element and sets the last property; elements where the path breaks are skipped.
		/// </summary>
		public virtual void SetValues(IEnumerable<object> elements, string propertyPath, object value)
		{
			var segments = propertyPath.Split('.');
			foreach (var element in elements)
			{
				object? target = element;
				for (var i = 0; i < segments.Length - 1 && target != null; i++)
				{
					target = GetValue(target, segments[i]);
				}

				if (target == null)
				{
					continue;
				}

				var property = target.GetType().GetProperty(segments[^1], BindingFlags.Public | BindingFlags.Instance);
				if (property?.CanWrite == true)
				{
					property.SetValue(target, ConvertValue(value, property.PropertyType));
				}
			}
		}

		/// <summary>
		/// Starts a batch of changes; the base inspector does not batch.
		/// </summary>
		public virtual void BeginSettingValues()
		{
		}

		public virtual void EndSettingValues()
		{
		}

		protected virtual bool CanDelete(IEnumerable<IInspectable> inspectables) => false;

		protected virtual void Delete(IEnumerable<IInspectable> inspectables)
		{
		}

		private static object? GetValue(object target, string segment)
		{
			var index = -1;
			var bracket = segment.IndexOf('[');
			if (bracket >= 0)
			{
				index = int.Parse(segment[(bracket + 1)..segment.IndexOf(']')]);
				segment = segment[..bracket];
			}

			var value = target.GetType().GetProperty(segment, BindingFlags.Public | BindingFlags.Instance)?.GetValue(target);
			if (index >= 0)
			{
				return value is IList list && index < list.Count ? list[index] : null;
			}

			return value;
		}

		private static object? ConvertValue(object? value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}

			var targetType = Nullable.GetUnderlyingType(type) ?? type;
			return targetType.IsEnum ? Enum.ToObject(targetType, value) : Convert.ChangeType(value, targetType);
		}
	}
}
