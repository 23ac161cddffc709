/*
 * Represents a workflow action that holds an ordered list of FormatString children and exposes one
 * string output named text. Changes to Strings are routed to Items_CollectionChanged, and Items
 * yields the base items followed by the strings.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class FormatText : MobileAction, IHaveChildren
    {
        public FormatText( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Strings = new ObservableCollection<FormatString>();

            Outputs.Add( new Output( this, "text", Translations.FormatTextOutputDescription, PortType.String ) );
            // The collection is created just above, so the handler can be attached before any
            // string is added.
            Strings.CollectionChanged += Items_CollectionChanged;
        }

        public override string Icon => "EditStringIcon";

        public ObservableCollection<FormatString> Strings { get; }

        public override IEnumerable<WorkflowItem> Items => base.Items.Concat( Strings );

        /// <summary>
        /// Returns Strings for a FormatString and null for any other kind of item.
        /// </summary>
        public IList GetChildContainer( WorkflowItem item )
        {
            if( !( item is FormatString ) )
            {
                return null;
            }

            return Strings;
        }
    }
}
