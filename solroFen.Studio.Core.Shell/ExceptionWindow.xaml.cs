/*
 * Hosts the exception dialog and binds its XAML to the view model, which supplies the error
 * details and the log command.
 */
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Shell;
/// <summary>
/// Interaction logic for ExceptionWindow.xaml
/// </summary>
public partial class ExceptionWindow : StudioWindow
{
    public ExceptionWindow(ExceptionWindowViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
