namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface that identifies a data entry used for external data input.
	/// </summary>
	public interface IEntityData
	{
		/// <summary>
		/// Gets the id of the entry.
		/// </summary>
		string Id { get; }
	}
}
