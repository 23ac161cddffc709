using System.Windows;

namespace solroFen.Studio.Core.Contract.Extensions
{
	public static class PointExtensions
	{
		/// <summary>
		/// Compares both coordinates rounded to two decimals.
		/// </summary>
		public static bool Equals2DigitPrecision(this System.Windows.Point value, System.Windows.Point other) =>
			value.X.Equals2DigitPrecision(other.X) && value.Y.Equals2DigitPrecision(other.Y);
	}
}
