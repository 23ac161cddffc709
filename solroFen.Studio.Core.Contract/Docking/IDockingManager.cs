using System.ComponentModel;
using System.Windows;

namespace solroFen.Studio.Core.Contract.Docking
{
	/// <summary>
	/// Hosts the tool windows and documents and acts on the active one. Raises PropertyChanged
	/// for <see cref="ActivePanel"/> and <see cref="ActiveEditor"/>.
	/// </summary>
	public interface IDockingManager : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets the panel, tool window or document, that has the focus.
		/// </summary>
		FrameworkElement? ActivePanel { get; }

		/// <summary>
		/// Gets the active document, or the one focused last while a tool window is active.
		/// </summary>
		FrameworkElement? ActiveEditor { get; }

		void Float();

		void FloatAll();

		bool CanFloat();

		void Dock();

		void DockAsDocument();

		bool CanDock();

		void AutoHide();

		void CloseActiveWindow();

		bool CanCloseLastFocusedDocument();

		void CloseLastFocusedDocument();
	}
}
