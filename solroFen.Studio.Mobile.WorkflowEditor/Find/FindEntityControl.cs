using System.Windows;
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Find
{
    /// <summary>
    /// Represents the view that will be used within the diagram for this item
    /// </summary>
    public class FindEntityControl : MobileWorkflowItemControl
    {
        /// <summary>
        /// Lets a diagram template supply the class label through binding.
        /// </summary>
        public static readonly DependencyProperty ClassProperty =
            DependencyProperty.Register("Class", typeof(string),
                typeof(FindEntityControl), new FrameworkPropertyMetadata(null));

        public string Class
        {
            get => (string)GetValue(ClassProperty);
            // SetCurrentValue keeps any existing binding on Class intact, where SetValue would
            // replace it.
            set => SetCurrentValue(ClassProperty, value);
        }
    }
}
