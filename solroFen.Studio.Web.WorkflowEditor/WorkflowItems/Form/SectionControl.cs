/*
 * WPF control for a form section that cannot be resized and exposes a bindable command for
 * creating fields.
 */
using System.Windows;
using System.Windows.Input;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

public class SectionControl : SelectableWorkflowControl
{
#region Properties

    public static readonly DependencyProperty CreateFieldCommandProperty = DependencyProperty.Register(
        nameof(CreateFieldCommand), typeof(ICommand), typeof(SectionControl), new FrameworkPropertyMetadata());

    /// <inheritdoc />
    public override bool CanResize => false;

    public ICommand? CreateFieldCommand
    {
        get => (ICommand?)GetValue(CreateFieldCommandProperty);
        // SetCurrentValue changes the value without replacing a binding on the property, so a
        // bound command stays bound.
        set => SetCurrentValue(CreateFieldCommandProperty, value);
    }

#endregion
}
