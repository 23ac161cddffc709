// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Windows;
using AvalonDock.Layout;

namespace AvalonDock.Controls;

/// <summary>
/// The item that stands for a <see cref="LayoutContent"/>: the docking manager styles it through
/// <see cref="DockingManager.LayoutItemContainerStyleSelector"/>, with itself as data context, and a
/// <see cref="ContentId"/> set by the style goes to the layout element.
/// </summary>
public class LayoutItem : FrameworkElement
{
    public static readonly DependencyProperty ContentIdProperty = DependencyProperty.Register(
        nameof(ContentId), typeof(string), typeof(LayoutItem),
        new FrameworkPropertyMetadata(null, OnContentIdChanged));

    internal LayoutItem(LayoutContent layoutElement)
    {
        LayoutElement = layoutElement;
        Model = layoutElement.Content;
        DataContext = this;
    }

    public LayoutContent LayoutElement { get; }

    /// <summary>
    /// The content of the layout element.
    /// </summary>
    public object Model { get; }

    public string ContentId
    {
        get => (string)GetValue(ContentIdProperty);
        set => SetValue(ContentIdProperty, value);
    }

    private static void OnContentIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((LayoutItem)d).LayoutElement.ContentId = (string)e.NewValue;
    }
}
