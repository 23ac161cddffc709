using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.Referencing
{
	/// <summary>
	/// What a picker returned: the chosen items (a null item stands for the Empty choice), or
	/// <see cref="Canceled"/> when the user cancelled.
	/// </summary>
	public class SelectResult<T>
	{
		public SelectResult(IEnumerable<T?> result)
		{
			Result = result.ToList();
		}

		private SelectResult()
		{
			Result = [];
			IsCanceled = true;
		}

		public static SelectResult<T> Canceled => new();

		public IReadOnlyList<T?> Result { get; }

		public bool IsCanceled { get; }
	}
}
