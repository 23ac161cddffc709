using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using System.ComponentModel;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Docking
{
	/// <summary>
	/// Base of the view models of editor documents: the editor, the manager that made it, its
	/// title (the file name, with an asterisk while modified) and the command that closes it.
	/// </summary>
	public abstract class EditorViewModel : ObservableObject, IDockableEditor
	{
		private readonly IDocumentCloser _documentCloser;

		protected EditorViewModel(Editor editor, IEditorManager manager, IDocumentCloser documentCloser)
		{
			Editor = editor;
			Manager = manager;
			_documentCloser = documentCloser;

			CloseCommand = new Command(Close);

			PropertyChangedEventManager.AddHandler(editor, Editor_PropertyChanged, string.Empty);
		}

		public Editor Editor { get; }

		public IEditorManager Manager { get; }

		public Document Document => Editor;

		public bool IsModified => Editor.IsModified;

		public string Title => Editor.IsModified ? $"{Editor.File.Name}*" : Editor.File.Name;

		public ICommand CloseCommand { get; }

		/// <summary>
		/// Called whenever the editor becomes, or stays, the active document.
		/// </summary>
		public virtual void Activated()
		{
		}

		private void Close()
		{
			_documentCloser.CloseDocumentAsync(Editor).FireAndForget();
		}

		private void Editor_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName is nameof(Entities.Editor.IsModified) or nameof(Entities.Editor.File) or null or "")
			{
				RaisePropertyChanged(nameof(Title));
			}
		}
	}
}
