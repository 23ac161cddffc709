using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Issues
{
	/// <summary>
	/// Interface that allows to validate entities.
	/// </summary>
	public interface IValidator
	{
		/// <summary>
		/// Validates asynchronously an <see cref="Entity"/> and returns a collection of <see cref="ValidationIssue"/> objects
		/// indicating the issues found.
		/// </summary>
		/// <param name="entity">The <see cref="Entity"/> to validate.</param>
		/// <returns>The array of found issues.</returns>
		Task<ValidationIssue[]> ValidateAsync(Entity entity);

		/// <summary>
		/// Validates asynchronously a collection of <see cref="Entities"/> and returns a collection of <see cref="ValidationIssue"/> objects
		/// indicating the issues found.
		/// </summary>
		/// <param name="entities">The <see cref="Entity"/> collection to validate.</param>
		/// <returns>The array of found issues.</returns>
		Task<ValidationIssue[]> ValidateAsync(IEnumerable<Entity> entities);
	}
}
