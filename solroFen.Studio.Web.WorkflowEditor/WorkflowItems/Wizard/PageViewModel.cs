/*
 * Presents one wizard page to the workflow editor as a set of editable view models: a translatable
 * label, a tab mode choice, an icon, a child list and a target reference. Each one is built from
 * the page entity and watched through PropertyChangedEventManager. User edits go to IWizardManager
 * rather than into the entity, and Model_PropertyChanged copies entity changes back into those
 * view models. The property grid shows its sub-list entries only in Object mode, and the grid is
 * rebuilt when the mode or the child list changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;
using System.Linq;
using solroFen.Studio.Web.WorkflowEditor.Properties;


namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard
{
   public class PageViewModel : WebWorkflowItemViewModel<Page>
   {
      private readonly IWizardManager _manager;

      public PageViewModel( WebWorkflowEditorViewModel editor, Page model, WizardViewModel wizard, IWizardManager manager )
         : base( editor, model )
      {
         // _manager is assigned first, before the Initialize methods attach handlers that call it.
         _manager = manager;
         Label = InitializeLabel( model );
         Mode = InitializeMode( model );
         ChildList = InitializeChildList( wizard, model );
         TargetReference = InitializeTargetReference( model );
         PageIcon = InitializePageIcon( model );
      }
       
      public override string Icon => "PageIcon";

      public override string TypeName => Translations.Page;

      public override bool IsEdgeTarget => false;

      public override bool CanBeTranslated => true;

      public TranslatableTextViewModel Label { get; }

      public EnumViewModel<TabMode> Mode { get; }

      public Reference<FontAwesomeIcon> PageIcon { get; }

      public Reference<ComplexAttribute> ChildList { get; }


      public Reference<ComplexAttribute> TargetReference { get; }

      private TranslatableTextViewModel InitializeLabel(Page page)
      {
         var label = Editor.CreateTranslatableText(page);
         // This is a weak event subscription, so the label does not keep this view model alive,
         // and only changes to Text reach Label_TextChanged.
         PropertyChangedEventManager.AddHandler(label, Label_TextChanged, nameof(TranslatableTextViewModel.Text));
         return label;
      }

      private EnumViewModel<TabMode> InitializeMode(Page page)
      {
         EnumViewModel<TabMode> mode = new EnumViewModel<TabMode>(item => new EnumItem<TabMode>
         {
            Value = item,
            Description = Translations.ResourceManager.GetString(item.ToString())
         });
         // SelectedItem is set before the handler is attached, so the initial selection is not
         // sent back to the manager; if page.Mode matches no item, the selection stays null.
         mode.SelectedItem = mode.Items.FirstOrDefault(i => i.Value == page.Mode);
         PropertyChangedEventManager.AddHandler(mode, Mode_SelectedItemChanged, nameof(EnumViewModel<TabMode>.SelectedItem));
         return mode;
      }
      
      private Reference<ComplexAttribute> InitializeChildList( WizardViewModel wizard, Page page )
      {
         // The candidate lambda runs on each selection, so it offers the one-to-many attributes of
         // whatever class the wizard is bound to at that moment, or none when the wizard has no
         // bound class.
         Reference<ComplexAttribute> reference = new Reference<ComplexAttribute>(new AttributeSelector(() => wizard.Binding.ReferencedItem?.Attributes.ToArray() ?? System.Array.Empty<DomainAttribute>(), AttributeType.T_1_TO_MANY ).SelectComplexAttribute, page.ChildList );
         PropertyChangedEventManager.AddHandler( reference, ChildList_PropertyChanged, nameof( Reference<ComplexAttribute>.ReferencedItem ) );
         return reference;
      }
      
      private Reference<ComplexAttribute> InitializeTargetReference(Page page)
      {
         // Candidates come from the class referenced by the last attribute of the page's child
         // list, filtered to many-to-many attributes; the list is empty when there is no child
         // list, no attribute or no reference class.
         Reference<ComplexAttribute> reference = new Reference<ComplexAttribute>(new AttributeSelector(() => page.ChildList?.Attributes.LastOrDefault()?.ReferenceClass?.Attributes.ToArray() ?? System.Array.Empty<DomainAttribute>(), AttributeType.T_M_TO_N).SelectComplexAttribute, page.TargetReference);
         PropertyChangedEventManager.AddHandler(reference, TargetReference_PropertyChanged, nameof(Reference<ComplexAttribute>.ReferencedItem));
         return reference;
      }

      private Reference<FontAwesomeIcon> InitializePageIcon(Page page)
      {
         Reference<FontAwesomeIcon> icon = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, page.PageIcon);
         PropertyChangedEventManager.AddHandler(icon, Icon_PropertyChanged, nameof(Reference<FontAwesomeIcon>.ReferencedItem));
         return icon;
      }

      protected override List<PropertyDefinition> BuildPropertiesOverride()
      {
         var properties = base.BuildPropertiesOverride();

         properties.Add(new PropertyDefinition(nameof(PageIcon), Translations.TabIcon, Translations.TabIconDescription, "ImageIcon", Translations.General));
         properties.Add(new PropertyDefinition(nameof(Mode), Translations.TabMode, Translations.TabModeDescription, "TypeIcon", Translations.General, 1));

         // The sub-list properties are shown only in Object mode, which is why a mode change
         // rebuilds the properties.
         if (Model.Mode == TabMode.Object)
         {
            properties.Add(new PropertyDefinition(nameof(ChildList), Translations.ChildList, Translations.ChildListDescription, "ListAttributeIcon", Translations.SubList));
            properties.Add(new PropertyDefinition(nameof(TargetReference), Translations.TargetReference, Translations.TargetReferenceDescription, "AttributeIcon", Translations.SubList));
         }
         return properties;
      }

      private void Label_TextChanged(object sender, PropertyChangedEventArgs e)
      {
          _manager.Rename(Model, Label.Text);
      }

      private void Mode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
      {
         // A cleared selection is sent as default(TabMode), the enum's zero value.
         _manager.SetMode(Model, Mode.SelectedItem?.Value ?? default);
      }

      private void Icon_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         _manager.SetIcon(Model, PageIcon.ReferencedItem);
      }

      private void ChildList_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Like the other handlers, this runs only for ReferencedItem changes, as filtered when
         // the handler was added.
         _manager.SetChildList(Model, ChildList.ReferencedItem);
      }

      private void TargetReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         _manager.SetTargetReference(Model, TargetReference.ReferencedItem);
      }

      protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         base.Model_PropertyChanged(sender, e);

         switch (e.PropertyName)
         {
            case nameof(Page.PageIcon):
               PageIcon.ReferencedItem = Model.PageIcon;
               break;
            case nameof(Entity.Name):
               // Keeps the label in step with the entity's name, whatever changed it.
               Label.Text = Model.Name;
               break;
            case nameof(Page.Mode):
               Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == Model.Mode);
               // The mode decides whether the sub-list entries are shown, so the property list is
               // built again.
               BuildProperties();
               break;
            case nameof(Page.ChildList):
               // The properties are rebuilt here as well; the target reference candidates are read
               // from the child list at selection time.
               ChildList.ReferencedItem = Model.ChildList;
               BuildProperties();
               break;
            case nameof(Page.TargetReference):
               TargetReference.ReferencedItem = Model.TargetReference;
               break;
         }
      }
   }
}
