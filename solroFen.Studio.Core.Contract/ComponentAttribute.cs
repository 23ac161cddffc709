namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Marks a class as a component of the studio (see <see cref="IComponent"/>).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ComponentAttribute : Attribute
	{
	}
}
