using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that allows to present domain items for selection. 
	/// </summary>
	public interface IDomainPresenter
	{
		/// <summary>
		/// Presents the specified classes for selection.
		/// </summary>
		/// <param name="classes">The classes to present.</param>
		/// <returns>A collection of selected classes.</returns>
		IEnumerable<DomainClass> PresentClassesForSelection(IEnumerable<DomainClass> classes);

		/// <summary>
		/// Presents the specified attributes for selection.
		/// </summary>
		/// <param name="unusedAttributes">The attributes to present.</param>
		/// <returns>A collection of selected attributes.</returns>
		IEnumerable<DomainAttribute> PresentAttributesForSelection(IEnumerable<DomainAttribute> unusedAttributes);
	}
}
