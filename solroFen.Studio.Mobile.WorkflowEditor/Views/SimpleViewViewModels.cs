using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Views
{
  /// <summary>
  /// A bar chart view; it has only the title and capabilities every view has.
  /// </summary>
  public class BarChartViewModel : MobileViewViewModel<BarChart>
  {
    public BarChartViewModel(MobileWorkflowEditorViewModel editor, BarChart model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.BarChart;
  }

  /// <summary>
  /// A donut chart view.
  /// </summary>
  public class DonutChartViewModel : MobileViewViewModel<DonutChart>
  {
    public DonutChartViewModel(MobileWorkflowEditorViewModel editor, DonutChart model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.DonutChart;
  }

  /// <summary>
  /// A view showing an image.
  /// </summary>
  public class ImageViewModel : MobileViewViewModel<Image>
  {
    public ImageViewModel(MobileWorkflowEditorViewModel editor, Image model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.Image;
  }

  /// <summary>
  /// A tree view of entities.
  /// </summary>
  public class TreeViewViewModel : MobileViewViewModel<TreeView>
  {
    public TreeViewViewModel(MobileWorkflowEditorViewModel editor, TreeView model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.TreeView;
  }

  /// <summary>
  /// A view showing a text.
  /// </summary>
  public class TextViewViewModel : MobileViewViewModel<TextView>
  {
    public TextViewViewModel(MobileWorkflowEditorViewModel editor, TextView model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.TextView;
  }

  /// <summary>
  /// A scheduler view.
  /// </summary>
  public class SchedulerViewViewModel : MobileViewViewModel<SchedulerView>
  {
    public SchedulerViewViewModel(MobileWorkflowEditorViewModel editor, SchedulerView model, IMobileViewManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.SchedulerView;
  }
}
