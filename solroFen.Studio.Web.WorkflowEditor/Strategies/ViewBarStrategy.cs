/*
 * Mirrors a bar view's buttons as button view models and keeps them in step through a weak
 * subscription to the model's collection. Add, Remove and Replace first drop the old items' view
 * models, then insert the new ones at the notified index. Move shifts an entry in place, and Reset
 * rebuilds the whole list from the model. View models are created by the editor together with the
 * bar view.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;

namespace solroFen.Studio.Web.WorkflowEditor.Strategies;

/// <summary>
/// Keeps one <see cref="ButtonViewModel"/> per button of a bar view, in the order of the model's
/// buttons. The buttons are changed through the button manager; this only follows the model.
/// </summary>
public class ViewBarStrategy
{
    private readonly IBarViewViewModel _barView;

    public ViewBarStrategy(IBarViewViewModel barView)
    {
        _barView = barView;

        // The weak subscription keeps the model's collection from holding the strategy alive.
        CollectionChangedEventManager.AddHandler(barView.BarView.Buttons, Buttons_CollectionChanged);
        ResetButtons();
    }

    public ObservableCollection<ButtonViewModel> Buttons { get; } = [];

    private void Buttons_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
                e.OldItems?.OfType<Entities.Button>().ToList().ForEach(RemoveButton);
                // Removing before inserting makes a Replace land in the same slot: replacing the
                // button at index 2 removes its view model, then inserts the new one at 2.
                e.NewItems?.OfType<Entities.Button>().ToList().ForEach(b => AddButton(b, e.NewStartingIndex));
                break;
            case NotifyCollectionChangedAction.Move:
                // This assumes Buttons matches the model's order index for index, as every other
                // branch keeps it.
                Buttons.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;
            case NotifyCollectionChangedAction.Reset:
                ResetButtons();
                break;
        }
    }

    private void ResetButtons()
    {
        Buttons.Clear();
        foreach (var button in _barView.BarView.Buttons.ToList())
        {
            AddButton(button);
        }
    }

    private void AddButton(Entities.Button button, int index = -1)
    {
        var viewModel = _barView.Editor.CreateViewModel<ButtonViewModel>(button, _barView);
        // A negative index, the default used by ResetButtons, appends. With 3 view models, -1
        // inserts at position 3.
        Buttons.Insert(index < 0 ? Buttons.Count : index, viewModel);
    }

    private void RemoveButton(Entities.Button button)
    {
        // The match is by model reference. A button that has no view model is ignored.
        var viewModel = Buttons.FirstOrDefault(b => b.Model == button);
        if (viewModel is not null)
        {
            Buttons.Remove(viewModel);
        }
    }
}
