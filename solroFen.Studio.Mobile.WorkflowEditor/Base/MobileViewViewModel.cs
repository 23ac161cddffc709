/*
 * Binds a mobile view to the editor, with an editable title and three optional capabilities:
 * scanning, entry points and object creation. Each capability's child view model exists only while
 * the matching model capability is enabled. A toggle works in one direction: the Enable setter
 * asks the manager to change the model, the model's IsEnabled event rebuilds or clears the child,
 * and the child's setter re-announces the toggle so bindings reread the model. The title is kept
 * in step with the model in both directions.
 */
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.WorkflowEditor.Capabilities;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#pragma warning disable CS0108

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  public abstract class MobileViewViewModel<T> : MobileRootWorkflowItemViewModel<T> where T : MobileView
  {
    /// <summary>
    /// Every model change made from here, both capability toggles and the title, goes through this
    /// manager instead of writing to the model directly.
    /// </summary>
    private readonly IMobileViewManager _manager;

    #region Constructor

    public MobileViewViewModel(MobileWorkflowEditorViewModel editor, T model, IMobileViewManager manager) : base(editor, model)
    {
      _manager = manager;

      // A capability child is created only if that capability is already enabled, so a disabled
      // capability starts as null.
      Title = InitializeTitle(model);
      Scan = model.Scanning.IsEnabled ? BuildScan() : null;
      EntryPoints = model.EntryPoints.IsEnabled ? BuildList() : null;
      Create = model.ObjectCreation.IsEnabled ? BuildCreate() : null;

      // PropertyChangedEventManager holds these handlers weakly, so the model's capability objects
      // do not keep this view model alive, and only IsEnabled changes reach the handlers.
      PropertyChangedEventManager.AddHandler(model.Scanning, Scan_IsEnabledChanged, "IsEnabled");
      PropertyChangedEventManager.AddHandler(model.EntryPoints, List_IsEnabledChanged, "IsEnabled");
      PropertyChangedEventManager.AddHandler(model.ObjectCreation, Create_IsEnabledChanged, "IsEnabled");
    }

    #endregion

    #region Properties

    public TranslatableTextViewModel Title { get; }

    public CapabilityViewModel Scan
    {
      get => _scan;
      set
      {
        // SetProperty returns true only when the reference actually changes, and only then is
        // EnableScanning re-announced, which is how a checkbox bound to it learns that the model
        // changed.
        if (SetProperty(ref _scan, value))
        {
          RaisePropertyChanged(nameof(EnableScanning));
        }
      }
    }
    private CapabilityViewModel _scan;

    public bool EnableScanning
    {
      get => Model.Scanning.IsEnabled;
      // This does not touch _scan; the child is rebuilt afterwards by Scan_IsEnabledChanged, once
      // the model raises its IsEnabled change.
      set => _manager.SetCapabilityEnabled(Model.Scanning, value);
    }

    public CapabilityViewModel EntryPoints
    {
      get => _entryPoints;
      set
      {
        if (SetProperty(ref _entryPoints, value))
        {
          RaisePropertyChanged(nameof(EnableEntryPoints));
        }
      }
    }
    private CapabilityViewModel _entryPoints;

    public bool EnableEntryPoints
    {
      get => Model.EntryPoints.IsEnabled;
      set => _manager.SetCapabilityEnabled(Model.EntryPoints, value);
    }

    public CapabilityViewModel Create
    {
      get => _create;
      set
      {
        if (SetProperty(ref _create, value))
        {
          RaisePropertyChanged(nameof(EnableObjectCreation));
        }
      }
    }
    private CapabilityViewModel _create;

    public bool EnableObjectCreation
    {
      get => Model.ObjectCreation.IsEnabled;
      set => _manager.SetCapabilityEnabled(Model.ObjectCreation, value);
    }

    /// <summary>
    /// OfType drops the null slots of disabled capabilities, so only live children are added, in
    /// the order scan, entry points, create.
    /// </summary>
    public override IEnumerable<IWorkflowItemViewModel> Items => 
      base.Items.Concat(new[] { Scan, EntryPoints, Create }.OfType<IWorkflowItemViewModel>());

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => 
      base.OutputItems.Concat(ActiveCapabilities);

    public IEnumerable<CapabilityViewModel> ActiveCapabilities =>
      new[] { Scan, EntryPoints, Create }.OfType<CapabilityViewModel>();

    #endregion

    #region Methods

    /// <summary>
    /// The text is seeded from the model before the handler is attached, so the initial assignment
    /// does not call the manager.
    /// </summary>
    private TranslatableTextViewModel InitializeTitle(MobileView mobileView)
    {
      TranslatableTextViewModel translatableText = Editor.CreateTranslatableText(mobileView);
      translatableText.Text = mobileView.Title;
      PropertyChangedEventManager.AddHandler(translatableText, Title_TextChanged, nameof(translatableText.Text));

      return translatableText;
    }
    /// <summary>
    /// Adds Title to the General group and the three Enable toggles to the Capabilities group, each
    /// tied to this view model by property name.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      List<PropertyDefinition> properties = base.BuildPropertiesOverride();
      properties.AddRange(new[]
      {
        new PropertyDefinition(nameof(Title), Translations.Title, Translations.TitleDescription, "HeaderIcon", Translations.General, -100, 0),

        new PropertyDefinition(nameof(EnableScanning), Translations.EnableScanning, Translations.EnableScanningDescription, "ScanCodeIcon", Translations.Capabilities, 0, 50),
        new PropertyDefinition(nameof(EnableEntryPoints), Translations.EnableEntryPoints, Translations.EnableEntryPointsDescription, "ListIcon", Translations.Capabilities, 10, 50),
        new PropertyDefinition(nameof(EnableObjectCreation), Translations.EnableObjectCreation, Translations.EnableObjectCreationDescription, "AddIcon", Translations.Capabilities, 20, 50),
      });

      return properties;
    }
    /// <summary>
    /// Each call makes a new child with this view model as its Parent, so re-enabling a capability
    /// replaces any earlier child instead of reusing it.
    /// </summary>
    private CapabilityViewModel BuildScan() => new CapabilityViewModel(Editor, Model.Scanning, new Core.Entities.FontAwesomeIcon { Value = Core.Entities.FontAwesomeValue.BarcodeScan, Font = Core.Entities.FontAwesomeFont.Light }) { Parent = this };
    private CapabilityViewModel BuildList() => new CapabilityViewModel(Editor, Model.EntryPoints, new Core.Entities.FontAwesomeIcon { Value = Core.Entities.FontAwesomeValue.List, Font = Core.Entities.FontAwesomeFont.Light }) { Parent = this };
    private CapabilityViewModel BuildCreate() => new CapabilityViewModel(Editor, Model.ObjectCreation, new Core.Entities.FontAwesomeIcon { Value = Core.Entities.FontAwesomeValue.Plus, Font = Core.Entities.FontAwesomeFont.Light }) { Parent = this };

    #endregion

    #region Events

    /// <summary>
    /// The child is replaced first and control outputs are reset afterwards, so the reset sees the
    /// current set of capabilities; the two handlers below follow the same order.
    /// </summary>
    private void Scan_IsEnabledChanged(object sender, PropertyChangedEventArgs e)
    {
      Scan = Model.Scanning.IsEnabled ? BuildScan() : null;
      ResetControlOutputs();
    }
    private void List_IsEnabledChanged(object sender, PropertyChangedEventArgs e)
    {
      EntryPoints = Model.EntryPoints.IsEnabled ? BuildList() : null;
      ResetControlOutputs();
    }
    private void Create_IsEnabledChanged(object sender, PropertyChangedEventArgs e)
    {
      Create = Model.ObjectCreation.IsEnabled ? BuildCreate() : null;
      ResetControlOutputs();
    }
    /// <summary>
    /// Sends edits made in the title editor back to the model through the manager.
    /// </summary>
    private void Title_TextChanged(object sender, PropertyChangedEventArgs e)
    {
      _manager.SetTitle(Model, Title.Text);
    }
    /// <summary>
    /// Copies a model title change into Title so the editor shows the new text.
    /// </summary>
    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);
      if (e.PropertyName == nameof(Model.Title))
      {
        Title.Text = Model.Title;
      }
    }
    #endregion
  }
}
