/*
 * Extends a domain class on the mobile side with its own title, subtitle, thumbnail attribute,
 * exclude switch and a list of MobileAttribute entries. Setting DomainClass copies that class's
 * name. Items yields the base items followed by the attributes, so the attributes are enumerated
 * together with the class's other items.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class MobileClass : DomainItem
    {
        private DomainClass _domainClass;
        private string _title;
        private string _subtitle;
        private bool _excludeFromProject;
        private ComplexAttribute _thumbnail;


        /// <summary>
        /// Initialisiert eine neue Instanz der MobileClass-Klasse.
        /// </summary>
        /// <param name="project">Die Project zu dem dieses Item gehört.</param>
        public MobileClass( MobileProject project ) : base( project )
        {
            Attributes = new ObservableCollection<MobileAttribute>();
            // Title and subtitle start as empty strings rather than null.
            _title = string.Empty;
            _subtitle = string.Empty;

            // Attributes is created just above, so the handler can be attached here; its changes
            // go to Items_CollectionChanged.
            Attributes.CollectionChanged += Items_CollectionChanged;
        }


        public override IEnumerable<ProjectItem> Items => base.Items.Concat( Attributes );


        public override string Icon => "ClassIcon";


        public DomainClass DomainClass
        {
            get => _domainClass;

            set
            {
                if( SetDomainProperty( ref _domainClass, value ) )
                {
                    OnDomainClassChanged();
                }
            }
        }


        private void OnDomainClassChanged()
        {
            // A null domain class leaves the current name unchanged.
            if( DomainClass != null )
            {
                Name = DomainClass.Name;
            }
        }


        public ObservableCollection<MobileAttribute> Attributes { get; }


        public string Title
        {
            get => _title;
            set => SetDomainProperty( ref _title, value );
        }


        public string Subtitle
        {
            get => _subtitle;
            set => SetDomainProperty( ref _subtitle, value );
        }

        public bool ExcludeFromProject
        {
            get => _excludeFromProject;
            set => SetDomainProperty( ref _excludeFromProject, value );
        }

        public ComplexAttribute  Thumbnail
        {
            get => _thumbnail;
            // Thumbnail is stored through SetPersistentProperty, while the other settings of this
            // class use SetDomainProperty.
            set => SetPersistentProperty( ref _thumbnail, value );
        }
    }
}
