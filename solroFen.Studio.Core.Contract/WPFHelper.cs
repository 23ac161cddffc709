using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Gives parts that WPF creates itself (template selectors, themes) access to the kernel, since
	/// they cannot take it as a constructor dependency.
	/// </summary>
	public static class WPFHelper
	{
		/// <summary>
		/// Gets or sets the application kernel; null until the application has built it.
		/// </summary>
		public static IApplicationKernel? Kernel { get; set; }
	}
}
