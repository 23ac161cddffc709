using System.Windows;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Visual of an edge: a line from <see cref="Start"/> to <see cref="End"/>, both relative to the
/// control. Edges are reshaped by their end points, not resized.
/// </summary>
public class EdgeControl : SelectableWorkflowControl
{
    public static readonly DependencyProperty StartProperty = DependencyProperty.Register(
        nameof(Start), typeof(Point), typeof(EdgeControl),
        new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty EndProperty = DependencyProperty.Register(
        nameof(End), typeof(Point), typeof(EdgeControl),
        new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsRender));

    public override bool CanResize => false;

    public Point Start
    {
        get => (Point)GetValue(StartProperty);
        set => SetCurrentValue(StartProperty, value);
    }

    public Point End
    {
        get => (Point)GetValue(EndProperty);
        set => SetCurrentValue(EndProperty, value);
    }
}
