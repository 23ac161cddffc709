/*
 * Presents a wizard to the workflow editor and keeps Pages, one PageViewModel per page entity, in
 * the same order as the entity's Pages collection. User actions from the context menu and the
 * Pages list editor go to IWizardManager. Collection change notifications from the entity then
 * add, remove or move page view models. Pages are also exposed through Items, and a binding change
 * sends the bound class to the manager.
 */
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using System.Collections.ObjectModel;
using solroFen.Studio.Web.Contract.Managers;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using System;


namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard
{
    public class WizardViewModel : DataboundViewViewModel<Entities.Wizard>
    {
        private readonly IWizardManager _manager;
        public ObservableCollection<PageViewModel> Pages { get; } = new();

        public WizardViewModel( WebWorkflowEditorViewModel editor, Entities.Wizard model, IWizardManager manager )
           : base( editor, model )
        {
            _manager = manager;
            // Pages is filled before the collection handler is attached, so ResetPages alone adds
            // the existing pages, and each is added once.
            ResetPages();
            CollectionChangedEventManager.AddHandler(model.Pages, Model_PagesChanged);
        }

        public override string TypeName => Translations.Wizard;

      public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat( Pages );

      protected override List<MenuDefinition> BuildContextMenuInternal()
      {
         var menu = base.BuildContextMenuInternal();

         menu.AddRange(
         [
             new MenuDefinition( "Wizard.CreatePage", Translations.CreatePageAccessText, 
                null, 
                "Pit.Studio.Web.CreatePage", 
                "PageIcon", 
                "0_General" )
         ] );

         return menu;
      }

      protected override List<PropertyDefinition> BuildPropertiesOverride()
      {
         var properties = base.BuildPropertiesOverride();

         properties.Add( new ListPropertyDefinition(
             nameof(Pages), 
             Translations.Pages, 
             Translations.PagesDescription,
             MovePage,
             CreateAndSelectPage,
             RemovePage,
             category: Translations.General )
         {
             Items =
             [
                new PropertyDefinition(nameof(PageViewModel.Label), Translations.TabName, Translations.TabNameDescription),
                new PropertyDefinition(nameof(PageViewModel.PageIcon), Translations.TabIcon, Translations.TabIconDescription, "ImageIcon")
             ],
             IsVertical = true,
             Icon = "PageIcon"
         } );

         return properties;
      }

      private void CreateAndSelectPage()
      {
         var page = CreatePage();
         // Nothing is selected when no view model for the new page is found.
         if( page != null )
         {
            Editor.Select(page);
         }
      }

      internal PageViewModel? CreatePage()
      {
          // The lookup below finds a view model only if the entity's collection notification has
          // already added one for the returned page; otherwise CreatePage returns null.
          Page page = _manager.CreatePage( Model);
          return Pages.FirstOrDefault( p => p.Model == page );
      }

      private void MovePage(int oldIndex, int newIndex)
      {
          _manager.MovePage( Model, oldIndex, newIndex );
      }

      private void RemovePage(object page)
      {
         // The list editor calls this with a list item; anything other than a PageViewModel is
         // ignored, and a page view model is deleted through the manager.
         if(page is PageViewModel viewModel )
         {
            _manager.DeletePage( viewModel.Model );
         }
      }
      private void Model_PagesChanged(object? sender, NotifyCollectionChangedEventArgs e)
      {
         switch(e.Action)
         {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
               // Here p is a Page, so the RemovePage(Page) overload runs; it only drops the view
               // model and does not call the manager again. Replace removes the old view models
               // before inserting the new ones at NewStartingIndex, and Remove has no new items.
               e.OldItems?.OfType<Page>().ToList().ForEach(p => RemovePage(p));
               e.NewItems?.OfType<Page>().ToList().ForEach(p => AddPage(p, e.NewStartingIndex));
               break;
            case NotifyCollectionChangedAction.Move:
               // The view model is moved by the entity's indexes, which line up because Pages
               // mirrors Model.Pages position for position.
               Pages.Move(e.OldStartingIndex, e.NewStartingIndex);
               break;
            case NotifyCollectionChangedAction.Reset:
               ResetPages();
               break;
         }
      }

      private void ResetPages()
      {
         Pages.Clear();
         // A null index makes AddPage append, so the pages keep the entity's order.
         Model.Pages.ToList().ForEach(p => AddPage(p));
      }

      private void AddPage(Page page, int? index = null)
      {
         PageViewModel page_vm = Editor.CreateViewModel<PageViewModel>( page, this );
         Pages.Insert( index ?? Pages.Count,  page_vm);
      }

      private void RemovePage(Page page)
      {
         PageViewModel? viewModel = Pages.FirstOrDefault(p => p.Model == page);
         if(viewModel != null)
         {
            Pages.Remove( viewModel );
         }
      }

      protected override void OnBindingChanged()
      {
         // Each binding change forwards the newly bound class, which may be null, to the manager.
         _manager.SetClass(Model, Binding.ReferencedItem );
      }
   }
}
