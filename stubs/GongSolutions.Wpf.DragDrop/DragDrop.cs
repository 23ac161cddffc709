// Stand-in for gong-wpf-dragdrop (not served here): only the members solroFen Studio calls.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]
[assembly: XmlnsPrefix("urn:gong-wpf-dragdrop", "dd")]

namespace GongSolutions.Wpf.DragDrop;

/// <summary>
/// The attached properties a view sets on a list (dd:DragDrop.IsDragSource, IsDropTarget,
/// DropHandler). This stand-in only stores them: it starts no drag and calls no handler.
/// </summary>
public static class DragDrop
{
    public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
        "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

    public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
        "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

    public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
        "DropHandler", typeof(IDropTarget), typeof(DragDrop));

    public static bool GetIsDragSource(UIElement target) => (bool)target.GetValue(IsDragSourceProperty);

    public static void SetIsDragSource(UIElement target, bool value) => target.SetValue(IsDragSourceProperty, value);

    public static bool GetIsDropTarget(UIElement target) => (bool)target.GetValue(IsDropTargetProperty);

    public static void SetIsDropTarget(UIElement target, bool value) => target.SetValue(IsDropTargetProperty, value);

    public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);

    public static void SetDropHandler(UIElement target, IDropTarget value) => target.SetValue(DropHandlerProperty, value);
}
