namespace solroFen.Studio.Core.Entities.Workflow
{
    /// <summary>
    /// Explicit values run from narrowest scope to widest, so ordering comparisons follow scope
    /// size.
    /// </summary>
    public enum NamingScope
    {
        None = 0,
        Parent = 1,
        Workflow = 2,
        Project = 3,
        Solution = 4
    }
}
