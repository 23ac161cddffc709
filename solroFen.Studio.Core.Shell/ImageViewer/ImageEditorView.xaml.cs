using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell.ImageViewer;

/// <summary>
/// Interaction logic for ImageEditorView.xaml
/// </summary>
public partial class ImageEditorView : UserControl
{
    public ImageEditorView()
    {
        InitializeComponent();
    }
}
