/*
 * Teaser control that adds a text brush and an image source as WPF dependency properties for its
 * template to bind to.
 */
using System.Windows;
using System.Windows.Media;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Teaser;

public class TeaserControl : CockpitControl
{
    #region Dependency Properties

    /// <summary>
    /// Registered with UIPropertyMetadata and no default, so both properties start as null.
    /// </summary>
    public static readonly DependencyProperty TextColorProperty =
        DependencyProperty.Register(nameof(TextColor), typeof(Brush), typeof(TeaserControl), new UIPropertyMetadata());

    public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(TeaserControl), new UIPropertyMetadata());
    #endregion

    #region Properties

    public Brush TextColor
    {
        get => (Brush)GetValue(TextColorProperty);
        set => SetCurrentValue(TextColorProperty, value);
    }

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        // SetCurrentValue keeps any binding on the property in place while changing its value.
        set => SetCurrentValue(ImageSourceProperty, value);
    }
    #endregion
}
