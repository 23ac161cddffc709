using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;

/// <summary>
/// A <see cref="WebWorkflowItemControl" /> that represents a list column header.
/// </summary>
public class ListColumnHeaderControl : WebWorkflowItemControl
{
    /// <summary>
    /// Identifies the <see cref="Icon" /> property.
    /// </summary>
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register(nameof(Icon), typeof(object), typeof(ListColumnHeaderControl), new FrameworkPropertyMetadata());

    /// <summary>
    /// Gets a value indicating whether the control can be resized.
    /// </summary>
    public override bool CanResize => false;

    /// <summary>
    /// Gets or sets the icon displayed in the column header.
    /// </summary>
    public object Icon
    {
        get => GetValue(IconProperty);
        // SetCurrentValue keeps any binding or style on the property in place, instead of
        // replacing it with a local value.
        set => SetCurrentValue(IconProperty, value);
    }
}
