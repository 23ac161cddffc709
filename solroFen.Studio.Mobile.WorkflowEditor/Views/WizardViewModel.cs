/*
 * Wizard view model. It mirrors the model's pages, lists them after the view's own items and
 * output items, and exposes HideProgress, which reads the model and writes through the wizard
 * manager. New pages are created through the manager, also from the context menu, and a changed
 * binding sets the model's class through the same manager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Views
{
  /// <summary>
  /// A view that walks through pages over an entity of the bound class; each page leads to the view
  /// it shows.
  /// </summary>
  public class WizardViewModel : DataboundViewViewModel<Wizard>
  {
    private readonly IWizardManager _manager;

    public WizardViewModel(MobileWorkflowEditorViewModel editor, Wizard model, IMobileViewManager baseManager, IWizardManager manager) : base(editor, model, baseManager)
    {
      _manager = manager;
      Pages = new ChildViewModelCollection<Page, PageViewModel>(editor, this, model.Pages, ResetControlOutputs);
    }

    public ChildViewModelCollection<Page, PageViewModel> Pages { get; }

    public override string TypeName => Translations.Wizard;

    public bool HideProgress
    {
      get => Model.HideProgress;
      // No change event here; HideProgress is announced only when the model's property changes and
      // Model_PropertyChanged forwards it.
      set => _manager.SetHideProgress(Model, value);
    }

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Pages);

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Pages);

    internal PageViewModel CreatePage()
    {
      var page = _manager.CreatePage(Model);
      // Null when Pages holds no view model for the created page.
      return Pages.FirstOrDefault(p => p.Model == page);
    }

    protected override void OnBindingChanged()
    {
      // The class the binding now references, null included, is passed to the manager unchanged.
      _manager.SetClass(Model, Binding.ReferencedItem);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(HideProgress), Translations.HideProgress, Translations.HideProgressDescription, "WizardIcon", Translations.Appearance, 0, 10));
      return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewPage", Translations.AddPageAccessText, commandId: MobileConstants.Commands.CreatePage, icon: "PageIcon", group: "0_General"));
      return menus;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Only HideProgress is forwarded here; other model changes are left to the base.
      if (e.PropertyName == nameof(Model.HideProgress))
        RaisePropertyChanged(nameof(HideProgress));
    }
  }
}
