/*
 * Extends ScrollViewer with two dependency properties, LeftFooter and RightFooter, each holding a
 * FrameworkElement that a control template can bind to. Neither registers metadata, so both
 * default to null.
 */
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell.Scrolling
{
    public class CustomContentScrollViewer : ScrollViewer
    {
        public static readonly DependencyProperty LeftFooterProperty =
            DependencyProperty.Register(nameof(LeftFooter), typeof(FrameworkElement), typeof(CustomContentScrollViewer), null);

        public static readonly DependencyProperty RightFooterProperty =
            DependencyProperty.Register(nameof(RightFooter), typeof(FrameworkElement), typeof(CustomContentScrollViewer), null);

        public FrameworkElement LeftFooter
        {
            get { return (FrameworkElement)GetValue(LeftFooterProperty); }
            // SetCurrentValue changes the effective value without replacing a binding or style
            // setter on the property, unlike SetValue.
            set { SetCurrentValue(LeftFooterProperty, value); }
        }

        public FrameworkElement RightFooter
        {
            get { return (FrameworkElement)GetValue(RightFooterProperty); }
            set { SetCurrentValue(RightFooterProperty, value); }
        }
    }
}
