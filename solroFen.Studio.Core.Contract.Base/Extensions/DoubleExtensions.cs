namespace solroFen.Studio.Core.Contract.Extensions;

public static class DoubleExtensions
{
    /// <summary>
    /// Compares both values rounded to two decimals.
    /// </summary>
    public static bool Equals2DigitPrecision(this double value, double other) => Math.Round(value, 2) == Math.Round(other, 2);
}
