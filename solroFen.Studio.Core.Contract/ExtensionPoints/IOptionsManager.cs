namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// The view model of a page of the options dialog; Save applies what the user entered.
	/// </summary>
	public interface IOptionsManager
	{
		void Save();
	}
}
