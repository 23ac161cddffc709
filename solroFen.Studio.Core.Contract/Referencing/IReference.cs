using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Referencing
{
	/// <summary>
	/// A property that points at an entity and knows how to pick another one.
	/// </summary>
	public interface IReference
	{
		Entity? ReferencedItem { get; set; }

		/// <summary>
		/// Opens the picker of the reference; the choice is returned, not applied.
		/// </summary>
		SelectResult<Entity> Select();
	}
}
