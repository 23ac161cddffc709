using solroFen.Studio.Core.Entities.External;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// The classes fetched from the information service, or the exception that stopped the fetch
	/// (then Classes is empty).
	/// </summary>
	public class FetchClassesResult
	{
		public FetchClassesResult(IEnumerable<ExternalClass> classes)
		{
			Classes = classes.ToArray();
		}

		public FetchClassesResult(Exception exception)
		{
			Exception = exception;
		}

		public ExternalClass[] Classes { get; } = [];

		public Exception? Exception { get; }
	}
}
