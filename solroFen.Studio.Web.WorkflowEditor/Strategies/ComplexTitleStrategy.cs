/*
 * Keeps TitleElements in step with the form model's title collection. Requests from the form
 * editor to create, move or remove an element only call the title element manager, which changes
 * the model. The title's collection-changed event then updates TitleElements, so the list follows
 * the model rather than the requests. The constructor subscribes first and then builds the list
 * once from the current title.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

namespace solroFen.Studio.Web.WorkflowEditor.Strategies;

/// <summary>
/// The title of a form, made of title elements: static texts and attribute values. TitleElements
/// holds one <see cref="TitleElementViewModel"/> per element of the form's title, in the same
/// order; the elements are created, moved and deleted through the title element manager.
/// </summary>
public class ComplexTitleStrategy
{
    private readonly FormViewModel _form;
    private readonly ViewModelFactory _factory;
    private readonly ITitleElementManager _manager;

    public ComplexTitleStrategy(FormViewModel form, ViewModelFactory factory, ITitleElementManager manager)
    {
        _form = form;
        _factory = factory;
        _manager = manager;

        // The weak event manager does not keep this strategy alive through the model's title
        // collection.
        CollectionChangedEventManager.AddHandler(form.Model.Title, Title_CollectionChanged);
        ResetTitleElements();
    }

    public ObservableCollection<TitleElementViewModel> TitleElements { get; } = [];

    public void CreateTitleElement()
    {
        _manager.CreateTitleElement(_form.Model);
    }

    public void MoveTitleElement(int oldIndex, int newIndex)
    {
        _manager.MoveTitleElement(_form.Model, oldIndex, newIndex);
    }

    /// <summary>
    /// Anything other than a title element view model is ignored.
    /// </summary>
    public void RemoveTitleElement(object titleElement)
    {
        if (titleElement is TitleElementViewModel viewModel)
        {
            _manager.DeleteTitleElement(viewModel.Model);
        }
    }

    /// <summary>
    /// The cases map each model change onto the same change of TitleElements, which relies on both
    /// lists keeping the same order.
    /// </summary>
    private void Title_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
                // Old entries are removed before new ones are inserted, so a Replace at index 2
                // drops the old view model and puts the new one at index 2; when no index is
                // reported (-1), the new entry is appended.
                e.OldItems?.OfType<TitleElement>().ToList().ForEach(RemoveTitleElement);
                e.NewItems?.OfType<TitleElement>().ToList().ForEach(t => AddTitleElement(t, e.NewStartingIndex));
                break;
            case NotifyCollectionChangedAction.Move:
                // Moves the view model by the model's own indices.
                TitleElements.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;
            case NotifyCollectionChangedAction.Reset:
                ResetTitleElements();
                break;
        }
    }

    /// <summary>
    /// Rebuilds from a copy of the title, so view models are created in the title's order.
    /// </summary>
    private void ResetTitleElements()
    {
        TitleElements.Clear();
        foreach (var titleElement in _form.Model.Title.ToList())
        {
            AddTitleElement(titleElement);
        }
    }

    private void AddTitleElement(TitleElement titleElement, int index = -1)
    {
        var viewModel = _factory.CreateTitleElement(titleElement, _form);
        // A negative index appends: with three entries, -1 inserts at position 3.
        TitleElements.Insert(index < 0 ? TitleElements.Count : index, viewModel);
    }

    private void RemoveTitleElement(TitleElement titleElement)
    {
        var viewModel = TitleElements.FirstOrDefault(t => t.Model == titleElement);
        if (viewModel is not null)
        {
            TitleElements.Remove(viewModel);
        }
    }
}
