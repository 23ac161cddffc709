using System.Windows.Controls;

namespace solroFen.Studio.Core.FontAwesome;

/// <summary>
/// The content of the icon dialog; its DataContext is an <see cref="IconPickerViewModel"/>.
/// </summary>
public partial class IconPicker : UserControl
{
    public IconPicker()
    {
        InitializeComponent();
    }
}
