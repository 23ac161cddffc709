using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;

/// <summary>
/// A <see cref="WebWorkflowItemControl" /> that represents a list.
/// </summary>
public class ListControl : DataboundWorkflowControl
{
    /// <summary>
    /// Identifies the <see cref="TitlePreview" /> property.
    /// </summary>
    public static readonly DependencyProperty TitlePreviewProperty =
        DependencyProperty.Register(nameof(TitlePreview), typeof(string), typeof(ListControl), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Identifies the <see cref="ColumnsSource" /> property.
    /// </summary>
    public static readonly DependencyProperty ColumnsSourceProperty =
        DependencyProperty.Register(nameof(ColumnsSource), typeof(IEnumerable), typeof(ListControl), new FrameworkPropertyMetadata());

    /// <summary>
    /// Identifies the <see cref="ColumnTemplate" /> property.
    /// </summary>
    public static readonly DependencyProperty ColumnTemplateProperty =
        DependencyProperty.Register(nameof(ColumnTemplate), typeof(DataTemplate), typeof(ListControl), new FrameworkPropertyMetadata());

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    public string TitlePreview
    {
        // The default is an empty string, so the getter returns an empty string rather than null
        // until a value is set.
        get => (string)GetValue(TitlePreviewProperty);
        set => SetCurrentValue(TitlePreviewProperty, value);
    }

    /// <summary>
    /// Gets or sets the columns.
    /// </summary>
    public IEnumerable ColumnsSource
    {
        // No default is registered, so this is null until a source is assigned or bound.
        get => (IEnumerable)GetValue(ColumnsSourceProperty);
        // SetCurrentValue is used so a binding on this property survives when it is set from code.
        set => SetCurrentValue(ColumnsSourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the <see cref="DataTemplate" /> used to present columns.
    /// </summary>
    public DataTemplate ColumnTemplate
    {
        // Null until a template is supplied; no fallback template is defined here.
        get => (DataTemplate)GetValue(ColumnTemplateProperty);
        set => SetCurrentValue(ColumnTemplateProperty, value);
    }
}
