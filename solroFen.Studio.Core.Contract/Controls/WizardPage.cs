using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A page of a <see cref="Wizard.WizardWindow"/>; its DataContext may be an
	/// <see cref="Wizard.IValidatingWizardPage"/> that decides whether the wizard can go on.
	/// </summary>
	public class WizardPage : Page
	{
	}
}
