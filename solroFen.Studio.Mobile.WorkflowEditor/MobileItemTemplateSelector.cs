using System.Windows;
using System.Windows.Controls;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using solroFen.Studio.Mobile.WorkflowEditor.Form;
using solroFen.Studio.Mobile.WorkflowEditor.FormatText;
using solroFen.Studio.Mobile.WorkflowEditor.Nodes;
using EqualsViewModel = solroFen.Studio.Mobile.WorkflowEditor.Equals.EqualsViewModel;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// Picks the template of an item of the editor from ItemTemplates.xaml: edges and notes have
    /// their own, the items with a control of their own get theirs, every other top-level item the
    /// common one. With <see cref="ForChildren"/> it picks the templates of child items.
    /// </summary>
    public class MobileItemTemplateSelector : DataTemplateSelector
    {
        public bool ForChildren { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var key = ForChildren ? GetChildKey(item) : GetRootKey(item);
            return (container as FrameworkElement)?.TryFindResource(key) as DataTemplate ?? base.SelectTemplate(item, container);
        }

        private static string GetRootKey(object item) => item switch
        {
            ControlEdgeViewModel => "ControlEdgeTemplate",
            DataEdgeViewModel => "DataEdgeTemplate",
            NoteViewModel => "NoteTemplate",
            EqualsViewModel => "EqualsTemplate",
            FieldDynamic.FieldDynamicViewModel => "FieldDynamicTemplate",
            Find.FindEntityViewModel => "FindEntityTemplate",
            FormatTextViewModel => "FormatTextTemplate",
            _ => "RootItemTemplate"
        };

        private static string GetChildKey(object item) => item switch
        {
            SectionViewModel => "SectionTemplate",
            FieldViewModel => "FieldTemplate",
            CellViewModel => "CellTemplate",
            _ => "ChildItemTemplate"
        };
    }
}
