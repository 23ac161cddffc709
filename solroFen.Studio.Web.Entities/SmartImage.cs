/*
 * An image entity pairing a file asset with a background color, both set through
 * persistent-property change tracking.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;

namespace solroFen.Studio.Web.Entities;

public class SmartImage : Entity, ICloneable
{
    private FileAsset _imageFile;
    public FileAsset ImageFile
    {
        get
        {
            return _imageFile;
        }
        set
        {
            // A non-null asset that was actually set gets this entity's observer, so the asset's
            // own changes are tracked too.
            if (SetPersistentProperty(ref _imageFile, value) &&
                _imageFile is not null)
                        _imageFile.ChangeObserver = ChangeObserver;
        }
    }

    public override string Icon => "ImageIcon";

    private Color _backgroundColor = new Color();
    public Color BackgroundColor
    {
        get { return _backgroundColor; }
        set { SetPersistentProperty(ref _backgroundColor, value); }
    }
    public object Clone()
    {
        // The copy shares the file asset but gets its own Color with the same value.
        return new SmartImage
        {
            ImageFile = this.ImageFile,
            BackgroundColor = new Color
            {
                Value = this.BackgroundColor.Value
            }
        };
    }
}
