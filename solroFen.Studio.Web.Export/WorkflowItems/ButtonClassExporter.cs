/*
 * Maps a ButtonClass value to a CSS class string; for example, Primary gives "btn btn-primary" and
 * PrimaryOutline gives "btn btn-outline-primary".
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class ButtonClassExporter
{
    /// <summary>
    /// Any value not listed returns null, so the exported activator gets no class.
    /// </summary>
    internal string? ExportButtonClass(ButtonClass buttonClass) => buttonClass switch
    {
        ButtonClass.Primary => "btn btn-primary",
        ButtonClass.Secondary => "btn btn-secondary",
        ButtonClass.Success => "btn btn-success",
        ButtonClass.Danger => "btn btn-danger",
        ButtonClass.Warning => "btn btn-warning",
        ButtonClass.Info => "btn btn-info",
        ButtonClass.Light => "btn btn-light",
        ButtonClass.Dark => "btn btn-dark",
        ButtonClass.PrimaryOutline => "btn btn-outline-primary",
        ButtonClass.SecondaryOutline => "btn btn-outline-secondary",
        ButtonClass.SuccessOutline => "btn btn-outline-success",
        ButtonClass.DangerOutline => "btn btn-outline-danger",
        ButtonClass.WarningOutline => "btn btn-outline-warning",
        ButtonClass.InfoOutline => "btn btn-outline-info",
        ButtonClass.LightOutline => "btn btn-outline-light",
        ButtonClass.DarkOutline => "btn btn-outline-dark",
        _ => null
    };
}
