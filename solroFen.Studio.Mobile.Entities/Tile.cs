using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A button that can perform a single edge connection and can be part of a <see cref="TileGroup"/>.
/// </summary>
public class Tile : MobileWorkflowItem
{
    private FontAwesomeIcon _tileIcon;

    /// <summary>
    /// Only the parent's workflow is used. The parent itself is not stored.
    /// </summary>
    public Tile(MobileWorkflowItem parent) : base(parent.Workflow)
    {
    }

    public override string Icon => "ButtonIcon";

    /// <summary>
    /// This is the icon shown on the tile. Icon is the designer icon name.
    /// </summary>
    public FontAwesomeIcon TileIcon
    {
        get => _tileIcon;
        set => SetPersistentProperty(ref _tileIcon, value);
    }
}
