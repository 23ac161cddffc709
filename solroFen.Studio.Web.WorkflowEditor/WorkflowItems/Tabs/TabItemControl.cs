/*
 * Tab item control for the workflow editor surface. It has a fixed size and exposes an icon glyph
 * and its font as dependency properties.
 */
using solroFen.Studio.Core.Entities;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Tabs
{
    /// <summary>
    /// The code behind class of the <see cref="TabItemControl"/> UserControl.
    /// </summary>
    public class TabItemControl : WebWorkflowItemControl
    {
        #region Dependency properties
        /// <summary>
        /// When nothing sets Icon, it falls back to this fixed glyph value. IconFont falls back to
        /// the enum's default member.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                nameof(Icon),
                typeof(FontAwesomeValue),
                typeof(TabItemControl),
                new FrameworkPropertyMetadata((FontAwesomeValue)0xE1FE));

        public static readonly DependencyProperty IconFontProperty =
            DependencyProperty.Register(
                nameof(IconFont),
                typeof(FontAwesomeFont),
                typeof(TabItemControl),
                new FrameworkPropertyMetadata(default(FontAwesomeFont)));

        #endregion

        /// <summary>
        /// Tabs keep their own size, so the editor offers no resize handles.
        /// </summary>
        public override bool CanResize => false;

        public FontAwesomeValue Icon
        {
            get => (FontAwesomeValue)GetValue(IconProperty);
            // SetCurrentValue changes the value without removing a binding or style setter already
            // on the property, as SetValue would.
            set => SetCurrentValue(IconProperty, value);
        }

        public FontAwesomeFont IconFont
        {
            get => (FontAwesomeFont)GetValue(IconFontProperty);
            set => SetCurrentValue(IconFontProperty, value);
        }

        public TabItemControl()
        {
        }
    }
}
