/*
 * Base view model for charts that keeps a ButtonViewModel collection in step with the chart
 * model's button list and adds button and printing entries to the property grid. The model is the
 * source of truth: the grid's create, move and remove callbacks only change Chart.Buttons or call
 * the item manager. The collection-changed handler then updates Buttons to match. Items adds these
 * buttons to the inherited children, and CreateButton finds its new view model in Buttons after
 * the manager has added the model button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Button;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;

public abstract class ChartViewModel : WidgetViewModel
{
    #region Fields

    private readonly ICockpitItemManager _manager;
    #endregion

    #region Constructors

    /// <summary>
    /// The collection handler goes through the weak event manager, so the chart model's Buttons
    /// list does not keep this view model alive; BuildButtons then fills the initial state.
    /// </summary>
    public ChartViewModel(CockpitEditorViewModel editor, Chart chart, ICockpitItemManager manager)
        : base(editor, chart)
    {
        Chart = chart;
        _manager = manager;

        // Model changed
        CollectionChangedEventManager.AddHandler(Chart.Buttons, ChartButtons_CollectionChanged);

        // Build collections
        BuildButtons();
    }
    #endregion

    #region Properties

    public Chart Chart { get; }

    public ObservableCollection<ButtonViewModel> Buttons { get; } = [];

    /// <summary>
    /// Child buttons come after whatever the base class yields, so anything walking Items also sees
    /// the chart's buttons.
    /// </summary>
    public override IEnumerable<CockpitItemViewModel> Items => base.Items.Concat(Buttons);

    public bool IsPrintable
    {
        get => Chart.IsPrintable;
        set => Chart.IsPrintable = value;
    }
    #endregion

    #region Event Handling

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);
        // IsPrintable reads straight through to the model, so a model change is reported under the
        // view model's own property name.
        if (e.PropertyName == nameof(Chart.IsPrintable))
        {
            RaisePropertyChanged(nameof(IsPrintable));
        }
    }

    /// <summary>
    /// Reset and Move return early; any other action runs the remove loop for OldItems and then the
    /// insert loop for NewItems, so a Replace removes the old view model and inserts the new one at
    /// the event's index.
    /// </summary>
    private void ChartButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Rebuild
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildButtons();
            return;
        }

        // Move
        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // Mirrors a model move at the same indexes, which relies on Buttons having the same
            // order as Chart.Buttons.
            Buttons.Move(e.OldStartingIndex, e.NewStartingIndex);
            return;
        }

        // Remove
        foreach (var button in e.OldItems?.OfType<ChartButton>() ?? [])
        {
            // View models are matched to removed model buttons by reference, and a button with no
            // view model is skipped.
            var element = Buttons.FirstOrDefault(b => b.Button == button);
            if (element != null)
            {
                Buttons.Remove(element);
            }
        }

        // Build new item
        foreach (var button in e.NewItems?.OfType<ChartButton>() ?? [])
        {
            BuildButton(button, e.NewStartingIndex);
        }
    }
    #endregion

    #region Methods

    #region Build button

    /// <summary>
    /// Clears first so a Reset never leaves duplicates, then appends a view model for each model
    /// button in order.
    /// </summary>
    private void BuildButtons()
    {
        Buttons.Clear();
        foreach (var button in Chart.Buttons)
        {
            BuildButton(button);
        }
    }

    private void BuildButton(ChartButton button, int? index = null)
    {
        var viewModel = Editor.Factory.CreateButton(button);
        // A null index appends, so with three buttons present the new one goes to index 3.
        Buttons.Insert(index ?? Buttons.Count, viewModel);
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();

        // Buttons
        var buttonsProperty = new ListPropertyDefinition(nameof(Chart.Buttons), Translations.Buttons, Translations.ChartButtonsDescription, MoveButton, CreateAndSelectButton, RemoveButton, "ButtonIcon", Translations.Header)
        {
            Items = [new(nameof(ButtonViewModel.Title), Translations.Title, Translations.ButtonTitleDescription)],
            IsVertical = true
        };
        list.Add(buttonsProperty);

        // Is Printable
        var isPrintableProperty = new PropertyDefinition(nameof(IsPrintable), Translations.IsPrintable, Translations.IsPrintableDescription, "PrintIcon", Translations.General);
        list.Add(isPrintableProperty);
        return list;
    }

    /// <summary>
    /// Selection is skipped when no view model was found for the created button.
    /// </summary>
    private void CreateAndSelectButton()
    {
        var button = CreateButton();
        if (button != null)
        {
            Editor.Select(button);
        }
    }
    /// <summary>
    /// Returns null if the manager's new button has no view model in Buttons by the time the call
    /// returns.
    /// </summary>
    internal ButtonViewModel CreateButton()
    {
        // Create
        var button = _manager.CreateButton(Chart);

        // Get view model
        return Buttons.FirstOrDefault(b => b.Button == button);
    }

    private void MoveButton(int oldIndex, int newIndex)
    {
        Chart.Buttons.Move(oldIndex, newIndex);
    }

    /// <summary>
    /// Arguments that are not ButtonViewModel are ignored; otherwise the model button is removed
    /// and the collection handler drops its view model.
    /// </summary>
    private void RemoveButton(object button)
    {
        if (button is not ButtonViewModel buttonViewModel)
        {
            return;
        }

        Chart.Buttons.Remove(buttonViewModel.Button);
    }
    #endregion
    #endregion
}
