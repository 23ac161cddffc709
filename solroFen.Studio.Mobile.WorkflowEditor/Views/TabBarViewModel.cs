/*
 * Tab bar view model. It mirrors the model's tabs in a child collection, lists them after the
 * view's own items and output items, creates tabs through the tab bar manager, and passes a
 * changed binding on to the model's class.
 */
using System.Collections.Generic;
using System.Linq;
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
  /// A view of tabs over an entity of the bound class; each tab leads to the view it shows.
  /// </summary>
  public class TabBarViewModel : DataboundViewViewModel<TabBar>
  {
    private readonly ITabBarManager _manager;

    public TabBarViewModel(MobileWorkflowEditorViewModel editor, TabBar model, IMobileViewManager baseManager, ITabBarManager manager) : base(editor, model, baseManager)
    {
      _manager = manager;
      Tabs = new ChildViewModelCollection<Tab, TabViewModel>(editor, this, model.Tabs, ResetControlOutputs);
    }

    public ChildViewModelCollection<Tab, TabViewModel> Tabs { get; }

    public override string TypeName => Translations.TabBar;

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Tabs);

    /// <summary>
    /// Each tab is an output item, placed after the view's own outputs.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Tabs);

    internal TabViewModel CreateTab()
    {
      var tab = _manager.CreateTab(Model);
      // Null when no tab view model matches the created tab.
      return Tabs.FirstOrDefault(t => t.Model == tab);
    }

    protected override void OnBindingChanged()
    {
      // Whatever the binding now references, null included, is passed to the manager as the
      // model's class; nothing else reacts to the binding change here.
      _manager.SetClass(Model, Binding.ReferencedItem);
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewTab", Translations.AddTabAccessText, commandId: MobileConstants.Commands.CreateTab, icon: "TabIcon", group: "0_General"));
      return menus;
    }
  }
}
