using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Web.CockpitEditor;

/// <summary>
/// Base type for all cockpit Controls.
/// </summary>
public abstract class CockpitControl : Control
{
    /// <summary>
    /// Identifies the <see cref="IsSelected"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(nameof(IsSelected),
        typeof(bool), typeof(CockpitControl), new UIPropertyMetadata(false));

    /// <summary>
    /// Identifies the <see cref="Title"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string),
        typeof(CockpitControl), new UIPropertyMetadata(string.Empty));

    /// <summary>
    /// Identifies the <see cref="CornerRadius"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius),
        typeof(CornerRadius), typeof(CockpitControl), new PropertyMetadata());

    /// <summary>
    /// Gets or sets whether this object is selected.
    /// </summary>
    public bool IsSelected
    {
        get { return (bool)GetValue(IsSelectedProperty); }
        // SetCurrentValue rather than SetValue, so a value set from code does not replace a
        // binding, style trigger or template value on this property; the binding stays live.
        set { SetCurrentValue(IsSelectedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the title of this object.
    /// </summary>
    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        // Same rule as IsSelected: setting the title from code keeps any binding on TitleProperty.
        set { SetCurrentValue(TitleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the CornerRadius for this object.
    /// </summary>
    public CornerRadius CornerRadius
    {
        get { return (CornerRadius)GetValue(CornerRadiusProperty); }
        // Same rule as IsSelected: setting the radius from code keeps any binding on
        // CornerRadiusProperty.
        set { SetCurrentValue(CornerRadiusProperty, value); }
    }
}
