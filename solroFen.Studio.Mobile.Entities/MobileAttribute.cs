/*
 * Extends one domain attribute for a mobile class with a read-only flag, an exclude switch and a
 * route endpoint for changes. Setting DomainAttribute copies its name and raises a change notice
 * for Icon. Icon comes from the attribute, or falls back to a fixed name when none is set.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Mobile.Entities
{
    public class MobileAttribute : DomainItem
    {
        private DomainAttribute _domainAttribute;
        private bool _isReadonly;
        private bool _excludeFromProject;
        private Endpoint _changedRoute;


        /// <summary>
        /// The attribute belongs to the class's MobileProject, which is passed to the base.
        /// </summary>
        public MobileAttribute( MobileClass mobileClass ) : base( mobileClass.MobileProject )
        {
            MobileClass = mobileClass;
        }


        /// <summary>
        /// The icon is computed on each read, so a change of DomainAttribute needs the explicit
        /// Icon notice below.
        /// </summary>
        public override string Icon => DomainAttribute?.Icon ?? "AttributeExtensionIcon";


        public MobileClass MobileClass { get; }


        public DomainAttribute DomainAttribute
        {
            get => _domainAttribute;

            set
            {
                if( SetDomainProperty( ref _domainAttribute, value ) )
                {
                    OnDomainAttributeChanged();
                }
            }
        }


        private void OnDomainAttributeChanged()
        {
            // Clearing the attribute keeps the last copied name, but the Icon notice still fires.
            if( DomainAttribute != null )
            {
                Name = DomainAttribute.Name;
            }
            
            RaisePropertyChanged( nameof( Icon ) );

        }



		public bool IsReadonly
		{
			get => _isReadonly;
			set => SetDomainProperty( ref _isReadonly, value );
		}


        public bool  ExcludeFromProject
        {
            get => _excludeFromProject;
            set => SetDomainProperty( ref _excludeFromProject, value );
        }

        public Endpoint  ChangedRoute
        {
            get => _changedRoute;
            set => SetDomainProperty( ref _changedRoute, value );
        }
    }
}
