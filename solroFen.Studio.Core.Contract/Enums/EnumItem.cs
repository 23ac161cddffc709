namespace solroFen.Studio.Core.Contract.Enums
{
	/// <summary>
	/// One value of an enum as a list shows it.
	/// </summary>
	public class EnumItem<T> where T : struct, System.Enum
	{
		public T Value { get; set; }

		public string? Description { get; set; }

		public override string ToString() => Description ?? Value.ToString();
	}
}
