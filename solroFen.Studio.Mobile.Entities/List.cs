/*
 * Represents a data-bound list view that owns an item template and a search Capability, plus
 * order-by text and a list mode. The constructor creates both owned parts with this list as their
 * owner. OnChangeObserverSet passes the list's observer down to them, so both parts report to the
 * same observer as the list.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.Generic;

namespace solroFen.Studio.Mobile.Entities
{
    public class List : DataboundView
    {
        private Capability _search;
        private string _orderBy = string.Empty;
        private ListMode _mode;
        private ListTemplate _template;


        public List( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Size = new Size( 250, 150 );
            // The template and search are named ItemTemplate and Search, and both exist as soon as
            // the list is constructed.
            _template = new ListTemplate( this ) { Name = "ItemTemplate" };
            _search = new Capability( this ) { Name = "Search" };
        }


        public override string Icon => "ListIcon";


        public Capability Search
        {
            get => _search;

            set
            {
                // Search is stored with SetProperty rather than SetPersistentProperty. When it
                // changes, the new capability takes over this list's observer.
                if( SetProperty( ref _search, value ) )
                {
                    value.ChangeObserver = ChangeObserver;
                }
            }
        }


        public string OrderBy
        {
            get => _orderBy;
            set => SetPersistentProperty( ref _orderBy, value );
        }


        public ListMode Mode
        {
            get => _mode;
            set => SetPersistentProperty( ref _mode, value );
        }


        public ListTemplate Template
        {
            get => _template;
            set => SetPersistentProperty( ref _template, value );
        }


        protected override void OnChangeObserverSet()
        {
            // The base behaviour runs first; after that the template and the search get the list's
            // current observer.
            base.OnChangeObserverSet();

            Template.ChangeObserver = ChangeObserver;
            Search.ChangeObserver = ChangeObserver;
        }
    }
}
