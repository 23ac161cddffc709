namespace solroFen.Studio.Core.Contract;

/// <summary>
/// A position in a workflow diagram.
/// </summary>
public struct Point
{
    public Point(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public static Point operator +(Point left, Point right) => new(left.X + right.X, left.Y + right.Y);

    public override string ToString() => $"{X},{Y}";
}
