using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Shell.WhatsNew;

/// <summary>
/// The opened what's-new document.
/// </summary>
public class WhatsNewDocument : Document
{
    public override string Icon => "InformationIcon";
}
