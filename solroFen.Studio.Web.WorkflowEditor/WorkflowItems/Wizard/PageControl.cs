/*
 * Workflow item control for a wizard page that cannot be resized. It shows an icon whose glyph and
 * font are dependency properties, defaulting to IdCard in the Solid font, so bindings and styles
 * can set them.
 */
using System.Windows;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard;

public class PageControl : WebWorkflowItemControl
{
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon),
        typeof(FontAwesomeValue), typeof(PageControl), new FrameworkPropertyMetadata(FontAwesomeValue.IdCard));

    public static readonly DependencyProperty IconFontProperty = DependencyProperty.Register(nameof(IconFont),
        typeof(FontAwesomeFont), typeof(PageControl), new FrameworkPropertyMetadata(FontAwesomeFont.Solid));

    public override bool CanResize => false;

    public FontAwesomeValue Icon
    {
        get => (FontAwesomeValue) GetValue(IconProperty);
        // SetCurrentValue changes the effective value without replacing an existing binding or
        // style setter with a local value, as SetValue would.
        set => SetCurrentValue(IconProperty, value);
    }

    public FontAwesomeFont IconFont
    {
        get => (FontAwesomeFont) GetValue(IconFontProperty);
        set => SetCurrentValue(IconFontProperty, value);
    }
}
