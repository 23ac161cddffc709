using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Mobile.Entities
{
    /// <summary>
    /// Bildet die Basis, welche über eingehendne Connection Geroutet werden können.
    /// </summary>
    public abstract class MobileRootWorkflowItem : MobileWorkflowItem
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der MobileRootWorkflowItem-Klasse.
        /// </summary>
        /// <param name="workflow">Der Arbeitsablauf zu dem dieses Objekt gehört.</param>
        public MobileRootWorkflowItem( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
        }


        /// <summary>
        /// Inputs and Outputs start empty. Derived constructors add ports in order, for example
        /// Greater adds "a" and then "b".
        /// </summary>
        public ObservableCollection<Input> Inputs { get; } = new ObservableCollection<Input>();


        public ObservableCollection<Output> Outputs { get; } = new ObservableCollection<Output>();

    }
}
