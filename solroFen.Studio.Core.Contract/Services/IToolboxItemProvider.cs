using solroFen.Studio.Core.Entities.Domain;
using System.Collections.Generic;
using System.ComponentModel;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface that describes an object that can present items that can be later drag and dropped onto a drawable.
	/// </summary>
	public interface IToolboxItemProvider : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets a collection containing toolbox item definitions. 
		/// </summary>
		IEnumerable<ToolboxItemDefinition> ToolboxItems { get; }
	}
}
