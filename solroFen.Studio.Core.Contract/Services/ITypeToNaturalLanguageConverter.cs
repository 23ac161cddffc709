/*
 * Turns a Type or a name string into readable natural-language text.
 */
using System;

namespace solroFen.Studio.Core.Contract.Services
{
	public interface ITypeToNaturalLanguageConverter
	{
		string Convert(Type type);
		string Convert(string name);
	}
}
