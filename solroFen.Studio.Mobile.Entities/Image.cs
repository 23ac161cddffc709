/*
 * Represents a view that shows an image file with a background color and a stretch mode, starting
 * at 250 by 150. Its properties are stored through SetPersistentProperty, and a newly set non-null
 * file asset receives this view's ChangeObserver.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Mobile.Entities
{
    public class Image : MobileView
    {
        private FileAsset _imageFile;
        private Color _backgroundColor;
        private Stretch _stretch;


        public Image( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Size = new Size( 250, 150 );
        }


        public override string Icon => "ImageIcon";


        public FileAsset ImageFile
        {
            get => _imageFile;

            set
            {
                // A null assignment, or one that SetPersistentProperty does not accept as a
                // change, skips the observer hand-over.
                if( SetPersistentProperty( ref _imageFile, value ) && ( _imageFile != null ) )
                {
                    _imageFile.ChangeObserver = ChangeObserver;
                }
            }
        }


        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetPersistentProperty( ref _backgroundColor, value );
        }


        public Stretch Stretch
        {
            get => _stretch;
            set => SetPersistentProperty( ref _stretch, value );
        }
    }
}
