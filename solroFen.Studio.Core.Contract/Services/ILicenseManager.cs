namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Defines a service that manages licensing.
	/// </summary>
	public interface ILicenseManager
	{
		/// <summary>
		/// Gets a value indicating whether or not local licensing is active.
		/// </summary>
		bool HasLicense { get; }

		/// <summary>
		/// Updates the current license if availability is enabled.
		/// </summary>
		/// <returns>true, if license was updated, false if it wasn't (or if shared license is false).</returns>
		bool UpdateLicense();

		/// <summary>
		/// Releases the current license if any.
		/// </summary>
		/// <returns>true, if the license was released, false if there was no license or the task failed.</returns>
		bool ReleaseLicense();
	}
}
