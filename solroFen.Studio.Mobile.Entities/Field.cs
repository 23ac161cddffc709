/*
 * A form field inside a Section that binds a domain attribute and holds layout and behaviour
 * settings: width, user interaction, control type and a custom-action flag. It may own a
 * ChangedEvent and a DynamicEvent. Both events join its Items and receive its ChangeObserver when
 * they are assigned and again whenever the field's own observer is set later. Its icon is derived
 * from the control type or the attribute and is re-announced when either one changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.Domain;
using Attribute = solroFen.Studio.Core.Entities.Domain.ComplexAttribute;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   public class Field : MobileWorkflowItem
   {
      #region Fields
      private Attribute _attribute;
      private UserInteraction _userInteraction;
      private ControlType _controlType;
      private ChangedEvent _changedEvent;
      private DynamicEvent _dynamicEvent;
      private bool _hasCustomAction;
      /// <summary>
      /// The width starts at 4 until it is set otherwise.
      /// </summary>
      private int _width = 4;
      #endregion

      #region Instance Management
      public Field(Section section)
         : base(section.Workflow)
      {
         Section = section;
      }
      #endregion

      #region Properties
      public Section Section
      {
         get;
         set;
      }

      public Form Form => Section.Form;

      public override string Icon
      {
         // ControlType.Default uses the attribute's icon; any other control type uses the
         // HasIconAttribute found for that ControlType value. A null from either path falls back
         // to Icons.FieldIcon.
         get { return (ControlType == ControlType.Default ? Attribute?.Icon : ControlType.GetAttributeOfType<HasIconAttribute>()?.Icon) ?? Icons.FieldIcon; }
      }

      public override IEnumerable<WorkflowItem> Items
      {
         // Each event is appended only when it is set, so Items yields the base items, then
         // ChangedEvent, then DynamicEvent.
         get { return base.Items.Concat(ChangedEvent == null ? Array.Empty<WorkflowItem>() : new[] { ChangedEvent }).Concat(DynamicEvent == null ? Array.Empty<WorkflowItem>() : new[] { DynamicEvent }); }
      }

      public Attribute Attribute
      {
         get { return _attribute; }
         set
         {
            if (!SetPersistentProperty(ref _attribute, value))
               return;

            // Icon depends on Attribute, so listeners are also told that Icon changed. The
            // ControlType setter does the same.
            RaisePropertyChanged(nameof(Icon));
         }
      }

      public int Width
      {
         get { return _width; }
         set
         {
            if (!SetPersistentProperty(ref _width, value))
               return;
         }
      }

      public UserInteraction UserInteraction
      {
         get { return _userInteraction; }
         set
         {
            if (!SetPersistentProperty(ref _userInteraction, value))
               return;
         }
      }

      public ControlType ControlType
      {
         get { return _controlType; }
         set
         {
            if (!SetPersistentProperty(ref _controlType, value))
               return;

            RaisePropertyChanged(nameof(Icon));
         }
      }

      public ChangedEvent ChangedEvent
      {
         get { return _changedEvent; }
         set
         {
            // An event assigned before the field has an observer receives a null observer here;
            // OnChangeObserverSet updates it later.
            if (SetPersistentProperty(ref _changedEvent, value) && _changedEvent != null)
            {
               _changedEvent.ChangeObserver = ChangeObserver;
            }
         }
      }

      public DynamicEvent DynamicEvent
      {
         get { return _dynamicEvent; }
         set
         {
            if (SetPersistentProperty(ref _dynamicEvent, value) && _dynamicEvent != null)
            {
               _dynamicEvent.ChangeObserver = ChangeObserver;
            }
         }
      }

      public bool HasCustomAction
      {
         get { return _hasCustomAction; }
         set
         {
            if (!SetPersistentProperty(ref _hasCustomAction, value))
               return;
         }
      }
      #endregion
      #region Methods
      protected override void OnChangeObserverSet()
      {
        base.OnChangeObserverSet();
        if (ChangedEvent != null)
        {
            ChangedEvent.ChangeObserver = ChangeObserver;
        }
        if (DynamicEvent != null)
        {
            DynamicEvent.ChangeObserver = ChangeObserver;
        }
      }
      #endregion
   }
}
