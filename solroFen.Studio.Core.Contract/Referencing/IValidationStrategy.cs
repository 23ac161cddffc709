using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Referencing
{
	/// <summary>
	/// Decides which items a picker offers.
	/// </summary>
	public interface IValidationStrategy
	{
		bool IsValidForSelection(Entity item);
	}
}
