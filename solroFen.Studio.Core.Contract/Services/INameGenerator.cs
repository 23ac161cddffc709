/*
 * Produces a name absent from the taken names; both methods take an optional comparer and a format
 * that defaults to "{0}{1}".
 */
using System;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Services
{
	public interface INameGenerator
	{
		string GenerateUniqueName(string desiredName, IEnumerable<string> takenNames, StringComparer comparer = null, string format = "{0}{1}");
		string GenerateUniqueNameAlwaysUsingNumbers(string desiredName, IEnumerable<string> takenNames, StringComparer comparer = null, string format = "{0}{1}");
	}
}
