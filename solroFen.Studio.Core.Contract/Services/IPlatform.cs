/*
 * Runs an action on the application's main thread.
 */
using System;

namespace solroFen.Studio.Core.Contract.Services
{
	public interface IPlatform
	{
		void OnMainThread(Action action);
	}
}
