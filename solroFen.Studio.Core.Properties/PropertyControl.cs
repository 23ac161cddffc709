/*
 * WPF control for one row of the property explorer, holding its label, icon, expand state, editing
 * content, search highlight and validation issues. Every value is a dependency property so the
 * control template can bind to it. The public setters use SetCurrentValue, which changes the
 * effective value without replacing a binding set in XAML. Assigning Issues recomputes the
 * read-only FirstIssueSeverity, which templates can use to colour the row.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Core.Properties;

/// <summary>
/// Child XAML elements placed inside the control's tag are assigned to Content.
/// </summary>
[ContentProperty(nameof(Content))]
public class PropertyControl : Control
{
    /// <summary>
    /// Rows are horizontal unless set otherwise, while IsExpanded and ShowLabel default to true.
    /// </summary>
    public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register(
        nameof(IsVertical),
        typeof(bool),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
        nameof(IsExpanded),
        typeof(bool),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata(true));

    /// <summary>
    /// With no default given, GlyphVisibility starts as Visibility.Visible.
    /// </summary>
    public static readonly DependencyProperty GlyphVisibilityProperty = DependencyProperty.Register(
        nameof(GlyphVisibility),
        typeof(Visibility),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
        nameof(Icon),
        typeof(object),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof(Label),
        typeof(string),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    public static readonly DependencyProperty ShowLabelProperty = DependencyProperty.Register(
        nameof(ShowLabel),
        typeof(bool),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
        nameof(Content),
        typeof(object),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    public static readonly DependencyProperty CustomContentProperty = DependencyProperty.Register(
        nameof(CustomContent),
        typeof(object),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    public static readonly DependencyProperty SearchHighlightProperty = DependencyProperty.Register(
        nameof(SearchHighlight),
        typeof(string),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata());

    /// <summary>
    /// The callback runs only when a different list is assigned. Adding issues to the existing list
    /// does not update FirstIssueSeverity.
    /// </summary>
    public static readonly DependencyProperty IssuesProperty = DependencyProperty.Register(
        nameof(Issues),
        typeof(IList<ValidationIssue>),
        typeof(PropertyControl),
        new FrameworkPropertyMetadata(OnIssuesChanged));

    /// <summary>
    /// A null value clears the severity, and so does an empty list through FirstOrDefault.
    /// Otherwise the first issue's analyzer severity is taken, so the list order decides which
    /// severity is shown, not the highest one.
    /// </summary>
    private static void OnIssuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not PropertyControl control)
        {
            return;
        }

        if (e.NewValue is not IList<ValidationIssue> issues)
        {
            control.FirstIssueSeverity = null;
            return;
        }

        control.FirstIssueSeverity = issues.FirstOrDefault()?.Analyzer.Severity;
    }

    /// <summary>
    /// The key is the only way to write this read-only property. The private setter of
    /// FirstIssueSeverity uses it.
    /// </summary>
    public static readonly DependencyPropertyKey FirstIssueSeverityPropertyKey =
        DependencyProperty.RegisterReadOnly(
            nameof(FirstIssueSeverity),
            typeof(Severity?),
            typeof(PropertyControl),
            new FrameworkPropertyMetadata());

    /// <summary>
    /// The public read-only handle that bindings and triggers read.
    /// </summary>
    public static readonly DependencyProperty FirstIssueSeverityProperty =
        FirstIssueSeverityPropertyKey.DependencyProperty;

    public bool IsVertical
    {
        get => (bool)GetValue(IsVerticalProperty);
        set => SetCurrentValue(IsVerticalProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetCurrentValue(IsExpandedProperty, value);
    }

    public Visibility GlyphVisibility
    {
        get => (Visibility)GetValue(GlyphVisibilityProperty);
        set => SetCurrentValue(GlyphVisibilityProperty, value);
    }

    public object? Icon
    {
        get => GetValue(IconProperty);
        set => SetCurrentValue(IconProperty, value);
    }

    public string Label
    {
        get => (string) GetValue(LabelProperty);
        set => SetCurrentValue(LabelProperty, value);
    }

    public bool ShowLabel
    {
        get => (bool)GetValue(ShowLabelProperty);
        set => SetCurrentValue(ShowLabelProperty, value);
    }

    public object? Content
    {
        get => GetValue(ContentProperty);
        set => SetCurrentValue(ContentProperty, value);
    }

    public object? CustomContent
    {
        get => GetValue(CustomContentProperty);
        set => SetCurrentValue(CustomContentProperty, value);
    }

    public string? SearchHighlight
    {
        get => (string?)GetValue(SearchHighlightProperty);
        set => SetCurrentValue(SearchHighlightProperty, value);
    }

    public IList<ValidationIssue>? Issues
    {
        get => (IList<ValidationIssue>?)GetValue(IssuesProperty);
        set => SetCurrentValue(IssuesProperty, value);
    }

    public Severity? FirstIssueSeverity
    {
        get => (Severity?)GetValue(FirstIssueSeverityProperty);
        // A read-only dependency property can only be written through its key, so this uses
        // SetValue rather than SetCurrentValue.
        private set => SetValue(FirstIssueSeverityPropertyKey, value);
    }
}
