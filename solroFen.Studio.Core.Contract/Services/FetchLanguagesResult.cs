using solroFen.Studio.Core.Entities.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// The languages fetched from the information service, or the exception that stopped the
	/// fetch (then Languages is empty).
	/// </summary>
	public class FetchLanguagesResult
	{
		public FetchLanguagesResult(IEnumerable<Language> languages)
		{
			Languages = languages.ToArray();
		}

		public FetchLanguagesResult(Exception exception)
		{
			Exception = exception;
		}

		public Language[] Languages { get; } = [];

		public Exception? Exception { get; }
	}
}
