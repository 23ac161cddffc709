/*
 * Maps a Bootstrap button CSS class string to the matching ButtonClass value. Solid and outline
 * variants each cover the same eight colours, giving sixteen cases.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class ButtonClassImporter
{
    /// <summary>
    /// The match is exact and case-sensitive on the whole string. "btn-primary" without "btn", the
    /// classes in reverse order, extra spaces or any additional class all fall through to null.
    /// </summary>
    internal ButtonClass? ImportButtonClass(string buttonClass)
    {
        switch (buttonClass)
        {
            case "btn btn-primary":
                return ButtonClass.Primary;
            case "btn btn-secondary":
                return ButtonClass.Secondary;
            case "btn btn-success":
                return ButtonClass.Success;
            case "btn btn-danger":
                return ButtonClass.Danger;
            case "btn btn-warning":
                return ButtonClass.Warning;
            case "btn btn-info":
                return ButtonClass.Info;
            case "btn btn-light":
                return ButtonClass.Light;
            case "btn btn-dark":
                return ButtonClass.Dark;
            case "btn btn-outline-primary":
                return ButtonClass.OutlinePrimary;
            case "btn btn-outline-secondary":
                return ButtonClass.OutlineSecondary;
            case "btn btn-outline-success":
                return ButtonClass.OutlineSuccess;
            case "btn btn-outline-danger":
                return ButtonClass.OutlineDanger;
            case "btn btn-outline-warning":
                return ButtonClass.OutlineWarning;
            case "btn btn-outline-info":
                return ButtonClass.OutlineInfo;
            case "btn btn-outline-light":
                return ButtonClass.OutlineLight;
            case "btn btn-outline-dark":
                return ButtonClass.OutlineDark;
            // Null tells the caller to leave the button's class unchanged.
            default:
                return null;
        }
    }
}
