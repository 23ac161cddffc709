using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Images;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.ProjectManagement
{
	/// <summary>
	/// The surface settings of a web project as the settings window edits them: how messages are
	/// shown and the navigation bar logo. The form works on copies of the values, and only
	/// <see cref="Apply"/> writes them to the project, so a cancelled window leaves it untouched.
	/// </summary>
	public class SurfaceSettingsViewModel : ObservableObject
	{
		//Fields, Properties and Indexers
		#region Fields, Properties and Indexers
		private NotificationType _notificationType;
		private int _toastTimeout;
		private int _logoWidth;
		private int _logoHeight;

		public WebProject Project { get; }

		/// <summary>
		/// Each notification type once; Modal is another name of Dialog.
		/// </summary>
		public IEnumerable<NotificationType> NotificationTypes => Enum.GetValues<NotificationType>().Distinct();

		public NotificationType NotificationType
		{
			get => _notificationType;
			set => SetProperty(ref _notificationType, value);
		}

		/// <summary>
		/// In seconds.
		/// </summary>
		public int ToastTimeout
		{
			get => _toastTimeout;
			set => SetProperty(ref _toastTimeout, value);
		}

		/// <summary>
		/// The logo picture, chosen among the image files of the project.
		/// </summary>
		public Reference<FileAsset> LogoImageFile { get; }

		public int LogoWidth
		{
			get => _logoWidth;
			set => SetProperty(ref _logoWidth, value);
		}

		public int LogoHeight
		{
			get => _logoHeight;
			set => SetProperty(ref _logoHeight, value);
		}
		#endregion Fields, Properties and Indexers

		//Constructors
		#region Constructors
		public SurfaceSettingsViewModel(WebProject project, IFileSystem fileSystem)
		{
			Project = project;

			var settings = project.Settings;
			_notificationType = settings.NotificationType;
			_toastTimeout = settings.ToastTimeout;
			_logoWidth = settings.NavbarLogo.Width;
			_logoHeight = settings.NavbarLogo.Height;
			LogoImageFile = new Reference<FileAsset>(new ImageSelector(fileSystem, project).SelectImage, settings.NavbarLogo.ImageFile);
		}
		#endregion Constructors

		//Methods
		#region Methods
		/// <summary>
		/// Writes the edited values to the project's settings. The settings raise no change of their
		/// own, so a real change is reported to the project's change observer, which marks the
		/// solution modified; unchanged values report nothing.
		/// </summary>
		public void Apply()
		{
			var settings = Project.Settings;
			var logo = settings.NavbarLogo;
			var changed = settings.NotificationType != NotificationType || settings.ToastTimeout != ToastTimeout
				|| logo.ImageFile != LogoImageFile.ReferencedItem || logo.Width != LogoWidth || logo.Height != LogoHeight;

			if (!changed)
			{
				return;
			}

			settings.NotificationType = NotificationType;
			settings.ToastTimeout = ToastTimeout;
			logo.ImageFile = LogoImageFile.ReferencedItem;
			logo.Width = LogoWidth;
			logo.Height = LogoHeight;

			Project.ChangeObserver?.ChangesOccurred(Project);
		}
		#endregion Methods
	}
}
