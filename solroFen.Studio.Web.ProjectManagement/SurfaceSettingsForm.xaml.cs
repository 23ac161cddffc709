/*
 * Code-behind for a XAML user control that adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace solroFen.Studio.Web.ProjectManagement
{
	public partial class SurfaceSettingsForm : UserControl
	{
		//Constructors
		#region Constructors
		public SurfaceSettingsForm()
		{
			// Builds the control's content from its XAML markup.
			InitializeComponent();
		}
		#endregion Constructors
	}
}
