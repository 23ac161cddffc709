/*
 * A WPF menu control whose content and look come from its XAML, which InitializeComponent loads.
 */
namespace solroFen.Studio.Core.Menus
{
    public partial class Menu : System.Windows.Controls.Menu
    {
        public Menu()
        {
            InitializeComponent();
        }
    }
}
