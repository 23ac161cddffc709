namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// An entry of the toolbox; Prototype is the data of the item created when the entry is
	/// dropped.
	/// </summary>
	public class ToolboxItemDefinition
	{
		public string Name { get; set; } = string.Empty;

		public string? Description { get; set; }

		public string Icon { get; set; } = string.Empty;

		public string? Category { get; set; }

		public IEntityData? Prototype { get; set; }
	}
}
