/*
 * Chart control that exposes two WPF dependency properties, a collection of title items and the
 * template used to render each of them, for styles and templates to bind to.
 */
using System.Collections;
using System.Windows;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;

public class ChartControl : CockpitControl
{
    #region Dependency Properties

    /// <summary>
    /// Registered with empty metadata, so the default is null and no change callback runs.
    /// </summary>
    public static readonly DependencyProperty TitleItemsSourceProperty =
        DependencyProperty.Register(nameof(TitleItemsSource), typeof(IEnumerable), typeof(ChartControl), new PropertyMetadata());

    public static readonly DependencyProperty TitleItemTemplateProperty =
        DependencyProperty.Register(nameof(TitleItemTemplate), typeof(DataTemplate), typeof(ChartControl), new UIPropertyMetadata());
    #endregion

    #region Properties

    public IEnumerable TitleItemsSource
    {
        get => (IEnumerable)GetValue(TitleItemsSourceProperty);
        // SetCurrentValue changes the effective value without replacing a binding or other value
        // source already set on the property.
        set => SetCurrentValue(TitleItemsSourceProperty, value);
    }

    public DataTemplate TitleItemTemplate
    {
        get => (DataTemplate)GetValue(TitleItemTemplateProperty);
        set => SetCurrentValue(TitleItemTemplateProperty, value);
    }
    #endregion
}
