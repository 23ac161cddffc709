namespace solroFen.Studio.Core.Entities
{
    /// <summary>
    /// Explicit values keep stored settings stable if members are reordered.
    /// </summary>
    public enum Stretch
    {
        None = 0,
        Fill = 1,
        Uniform = 2,
        UniformToFill = 3,
        // The mobile runtime's names for the two aspect-keeping modes.
        AspectFit = Uniform,
        AspectFill = UniformToFill
    }
}
