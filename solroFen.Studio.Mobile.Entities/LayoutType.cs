namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Kind of a grid layout, stored as an int; its name is the layout's default name. Default is the main layout that
/// drives the grid, Small the one for small screens (export: "Main" and "Mobile").
/// </summary>
public enum LayoutType
{
    Default,
    Small,
    Main = Default,
    Mobile = Small,
}
