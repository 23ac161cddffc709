using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// The logo in the navigation bar of the web client; 160 by 26 unless set otherwise.
/// </summary>
public class NavbarLogo
{
    public FileAsset ImageFile { get; set; }

    public int Width { get; set; } = 160;

    public int Height { get; set; } = 26;
}
