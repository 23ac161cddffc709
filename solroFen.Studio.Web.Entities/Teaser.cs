using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Header of a cockpit: a title (Name) in a text color over an optional image.
/// </summary>
public class Teaser : CockpitItem
{
    private Color _textColor = new();
    private FileAsset _image;

    public Teaser(Cockpit cockpit) : base(cockpit)
    {
    }

    public override string Icon => "ImageIcon";

    public Color TextColor
    {
        get => _textColor;
        set => SetPersistentProperty(ref _textColor, value);
    }

    public FileAsset Image
    {
        get => _image;
        set => SetPersistentProperty(ref _image, value);
    }

    /// <summary>
    /// The clone shares the image file and gets its own color.
    /// </summary>
    public override object Clone()
    {
        return new Teaser(Cockpit)
        {
            Name = Name,
            TextColor = new Color { Value = TextColor.Value },
            Image = Image
        };
    }
}
