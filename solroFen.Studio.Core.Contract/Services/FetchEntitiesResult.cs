using solroFen.Studio.Core.Entities.External;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// The entities fetched from the information service, or the exception that stopped the fetch
	/// (then ExternalEntities is empty).
	/// </summary>
	public class FetchEntitiesResult
	{
		public FetchEntitiesResult(IEnumerable<ExternalEntity> entities)
		{
			ExternalEntities = entities.ToArray();
		}

		public FetchEntitiesResult(Exception exception)
		{
			Exception = exception;
		}

		public ExternalEntity[] ExternalEntities { get; } = [];

		public Exception? Exception { get; }
	}
}
