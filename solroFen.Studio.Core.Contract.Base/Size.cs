namespace solroFen.Studio.Core.Contract;

/// <summary>
/// The size of an item in a workflow diagram.
/// </summary>
public struct Size
{
    public Size(double width, double height)
    {
        Width = width;
        Height = height;
    }

    public double Width { get; set; }

    public double Height { get; set; }

    public override string ToString() => $"{Width},{Height}";
}
