namespace solroFen.Studio.Core.Contract.Wizard
{
	/// <summary>
	/// The view model of a wizard page that can hold the wizard back: while it is not valid, the
	/// wizard neither goes on nor runs its action.
	/// </summary>
	public interface IValidatingWizardPage
	{
		bool IsValid { get; }
	}
}
