// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock.Layout;

/// <summary>
/// Base of every layout element: an id and the container that holds it.
/// </summary>
public abstract class LayoutElement : ILayoutElement
{
    public string Id { get; set; }

    public ILayoutContainer Parent { get; internal set; }

    /// <summary>
    /// The root above this element, or null while it is not part of a layout.
    /// </summary>
    internal LayoutRoot Root
    {
        get
        {
            ILayoutElement current = this;
            while (current is LayoutElement element && element.Parent != null)
            {
                current = element.Parent;
            }

            return current as LayoutRoot;
        }
    }

    /// <summary>
    /// True while a floating window holds this element.
    /// </summary>
    internal bool IsInFloatingWindow
    {
        get
        {
            for (var parent = Parent; parent != null; parent = (parent as LayoutElement)?.Parent)
            {
                if (parent is LayoutFloatingWindow)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Takes <paramref name="child"/> out of this container (an element that holds nothing ignores
    /// it).
    /// </summary>
    internal virtual void RemoveChild(LayoutElement child)
    {
    }

    /// <summary>
    /// Makes <paramref name="owner"/> the parent of <paramref name="child"/>, taking it out of the
    /// container that held it before (so adding an element elsewhere moves it).
    /// </summary>
    internal static void Adopt(LayoutElement owner, ILayoutElement child)
    {
        if (child is not LayoutElement element || ReferenceEquals(element.Parent, owner))
        {
            return;
        }

        (element.Parent as LayoutElement)?.RemoveChild(element);
        element.Parent = (ILayoutContainer)owner;
    }

    internal static void Release(LayoutElement owner, ILayoutElement child)
    {
        if (child is LayoutElement element && ReferenceEquals(element.Parent, owner))
        {
            element.Parent = null;
        }
    }
}

/// <summary>
/// A child list that keeps each child's <see cref="LayoutElement.Parent"/> in step.
/// </summary>
internal sealed class LayoutElementCollection<T> : ObservableCollection<T>
    where T : class, ILayoutElement
{
    private readonly LayoutElement _owner;

    public LayoutElementCollection(LayoutElement owner)
    {
        _owner = owner;
    }

    protected override void InsertItem(int index, T item)
    {
        var existing = IndexOf(item);
        if (existing >= 0)
        {
            // Already a child here: a move within this list.
            base.RemoveItem(existing);
            if (existing < index)
            {
                index--;
            }
        }
        else
        {
            LayoutElement.Adopt(_owner, item);
        }

        base.InsertItem(System.Math.Min(index, Count), item);
    }

    protected override void SetItem(int index, T item)
    {
        LayoutElement.Release(_owner, this[index]);
        LayoutElement.Adopt(_owner, item);
        base.SetItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
        var item = this[index];
        base.RemoveItem(index);
        LayoutElement.Release(_owner, item);
    }

    protected override void ClearItems()
    {
        var items = this.ToList();
        base.ClearItems();
        foreach (var item in items)
        {
            LayoutElement.Release(_owner, item);
        }
    }
}

/// <summary>
/// A container with an ordered list of children of one kind.
/// </summary>
public abstract class LayoutGroup<T> : LayoutElement, ILayoutGroup
    where T : class, ILayoutElement
{
    private readonly LayoutElementCollection<T> _children;

    protected LayoutGroup()
    {
        _children = new LayoutElementCollection<T>(this);
    }

    public ObservableCollection<T> Children => _children;

    IEnumerable<ILayoutElement> ILayoutContainer.Children => _children;

    public void InsertChildAt(int index, ILayoutElement element)
    {
        _children.Insert(index, (T)element);
    }

    internal override void RemoveChild(LayoutElement child)
    {
        if (child is T item)
        {
            _children.Remove(item);
        }
    }
}

/// <summary>
/// A group with a docked size and a floating position.
/// </summary>
public abstract class LayoutPositionableGroup<T> : LayoutGroup<T>
    where T : class, ILayoutElement
{
    public GridLength DockWidth { get; set; } = new GridLength(1.0, GridUnitType.Star);

    public GridLength DockHeight { get; set; } = new GridLength(1.0, GridUnitType.Star);

    public double DockMinWidth { get; set; } = 25.0;

    public double DockMinHeight { get; set; } = 25.0;

    public double FloatingLeft { get; set; }

    public double FloatingTop { get; set; }

    public double FloatingWidth { get; set; }

    public double FloatingHeight { get; set; }

    public bool IsMaximized { get; set; }
}

/// <summary>
/// A positionable group that lays its children out side by side or one above the other.
/// </summary>
public abstract class LayoutOrientableGroup<T> : LayoutPositionableGroup<T>
    where T : class, ILayoutElement
{
    public Orientation Orientation { get; set; } = Orientation.Horizontal;
}
