/*
 * Databound mobile view made of Sections, each of which holds Fields. It accepts an entity on its
 * "entity" input, lists its sections among its Items and is the child container for Section items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.FormIcon)]
   public class Form : DataboundView, IHaveChildren
   {
      public Form(Workflow workflow)
         : base(workflow)
      {
         // Sections is created before the handler below is attached to it, so the subscription has
         // a collection to attach to.
         Sections = new ObservableCollection<Section>();
         Size = new Size(250, 150);

         Sections.CollectionChanged += Items_CollectionChanged;

         Inputs.Add(new Input(this, "entity", Properties.Translations.FormEntityDescription, PortType.Entity));
      }


      public override string Icon => Icons.FormIcon;

      public ObservableCollection<Section> Sections
      {
         get;
      }

      /// <summary>
      /// Fields are flattened section by section in Sections order. The sequence is recomputed on
      /// every enumeration, so later changes to the sections show up.
      /// </summary>
      public IEnumerable<Field> Fields => Sections.SelectMany(s => s.Fields);

      public override IEnumerable<WorkflowItem> Items
      {
         get
         {
            return base.Items.Concat(Sections);
         }
      }

      public IList GetChildContainer(WorkflowItem item)
      {
         // Only Section items get a container; every other item gets null.
         return item switch
         {
            Section _ => Sections,
            _ => null
         };
      }
   }
}
