/*
 * Describes one cell of a Grid: its tile type, background color, content text, an optional image
 * with a stretch mode, and one LayoutPosition per layout placement. Every setter goes through
 * SetPersistentProperty. The image setter also hands the cell's ChangeObserver to a newly assigned
 * file asset.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using System;
using System.Collections.Generic;

namespace solroFen.Studio.Mobile.Entities
{
    /// <summary>
    /// Repräsentiert einer Zelle im Grid
    /// </summary>
    public class Cell : MobileView, IIconSource
    {
        private TileType _type;
        private MobileWorkflowItem _content;
        private Color _backgroundColor;
        private string _contentText = string.Empty;
        private FileAsset _imageFile;
        private Stretch _stretch;


        /// <summary>
        /// Initialisiert eine neue Instanz der Cell-Klasse.
        /// </summary>
        /// <param name="grid">Das Grid, welchem diese Zelle zugeordnet ist</param>
        public Cell( Grid grid ) : base( grid.Workflow )
        {
            // The owning grid is fixed here, and the base call gives the cell the grid's workflow.
            Grid = grid;
        }


        public Grid Grid { get; }


        public override string Icon => string.Empty;


        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetPersistentProperty( ref _backgroundColor, value );
        }


        public TileType Type
        {
            get => _type;
            set => SetPersistentProperty( ref _type, value );
        }


        public string ContentText
        {
            get => _contentText;
            set => SetPersistentProperty( ref _contentText, value );
        }


        public FileAsset ImageFile
        {
            get => _imageFile;

            set
            {
                // The observer is handed over only when SetPersistentProperty returns true and the
                // new asset is not null. Assigning null or the same asset leaves observers as they
                // are.
                if( SetPersistentProperty( ref _imageFile, value ) && ( _imageFile != null ) )
                {
                    _imageFile.ChangeObserver = ChangeObserver;
                }
            }
        }


        /// <summary>
        /// This is a plain List, so adding or removing positions raises no collection events here,
        /// unlike the observable child lists of Grid.
        /// </summary>
        public List<LayoutPosition> Positions { get; } = new List<LayoutPosition>();


        public Stretch Stretch
        {
            get => _stretch;
            set => SetPersistentProperty( ref _stretch, value );
        }
    }
}
