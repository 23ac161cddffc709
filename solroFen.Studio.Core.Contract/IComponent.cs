namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// A plugin of the studio. What it contributes is told by the contributor interfaces it
	/// implements as well (see <see cref="ExtensionPoints.IServiceContributor"/>).
	/// </summary>
	public interface IComponent
	{
		/// <summary>
		/// Gets the name of the component.
		/// </summary>
		string Name { get; }
	}
}
