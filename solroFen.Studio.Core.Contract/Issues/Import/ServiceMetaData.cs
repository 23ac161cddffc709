namespace solroFen.Studio.Core.Contract.Issues.Import
{
	/// <summary>
	/// The information service an imported project is to use.
	/// </summary>
	public class ServiceMetaData(string serviceUrl, string username, string password)
	{
		public string ServiceUrl { get; } = serviceUrl;

		public string Username { get; } = username;

		public string Password { get; } = password;
	}
}
