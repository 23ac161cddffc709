/*
 * Shows and closes a progress dialog; the cancel action is optional.
 */
using System;

namespace solroFen.Studio.Core.Contract.Presentation
{
	public interface IProgressPresenter
	{
		void ShowProgressDialog(string message, double progress, Action cancel = null);
		void CloseProgressDialog();
	}
}
