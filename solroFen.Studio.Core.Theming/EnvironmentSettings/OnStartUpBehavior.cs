namespace solroFen.Studio.Core.Theming.EnvironmentSettings;

/// <summary>
/// What the studio shows when it starts; stored by name in the "OnStartUp.StartUpMode" setting.
/// </summary>
public enum OnStartUpBehavior
{
    /// <summary>
    /// The start window with the recent solutions.
    /// </summary>
    StartWindow,

    /// <summary>
    /// The solution opened last.
    /// </summary>
    MostRecentSolution,

    /// <summary>
    /// The main window without a solution.
    /// </summary>
    NoSolution,
}
