/*
 * Hosts a ControlPortAdornerControl in the adorner layer of a MobileWorkflowItemChildControl,
 * sharing the element's DataContext so the control can reach the item's view model, and places it
 * just right of the element, centred vertically.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;

namespace solroFen.Studio.Mobile.WorkflowEditor.Ports
{
    public class ControlPortAdorner : Adorner
    {
        /// <summary>
        /// Single-entry collection that parents the hosted control into this adorner's visual tree;
        /// GetVisualChild and VisualChildrenCount expose it.
        /// </summary>
        private readonly VisualCollection _visuals;
        private readonly ControlPortAdornerControl _control;

        public ControlPortAdorner(MobileWorkflowItemChildControl adornedElement) : base(adornedElement)
        {
            _visuals = new VisualCollection(this);
            _control = new ControlPortAdornerControl(adornedElement);
            _control.DataContext = adornedElement.DataContext;

            _visuals.Add(_control);
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }
        protected override int VisualChildrenCount => _visuals.Count;

        protected override Size ArrangeOverride(Size finalSize)
        {
            // X sits 2 units past the element's right edge and Y centres the control, e.g. an
            // element 40 high and a control 10 high give Y = 15.
            _control.Arrange(new Rect(AdornedElement.RenderSize.Width + 2,
                AdornedElement.RenderSize.Height / 2 - _control.Height / 2,
                _control.Width,
                _control.Height
            ));

            return base.ArrangeOverride(finalSize);
        }
    }
}
