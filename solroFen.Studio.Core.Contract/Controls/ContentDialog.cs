using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A modal dialog showing its Content above up to three buttons; a button is shown only when
	/// it has a text. The primary button answers <see cref="ContentDialogResult.Primary"/>, the
	/// secondary one <see cref="ContentDialogResult.Secondary"/>, the close button or closing the
	/// window <see cref="ContentDialogResult.None"/>.
	/// </summary>
	public class ContentDialog : StudioWindow
	{
		public static readonly DependencyProperty PrimaryButtonTextProperty =
			DependencyProperty.Register(nameof(PrimaryButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata(null, OnButtonTextChanged));

		public static readonly DependencyProperty SecondaryButtonTextProperty =
			DependencyProperty.Register(nameof(SecondaryButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata(null, OnButtonTextChanged));

		public static readonly DependencyProperty CloseButtonTextProperty =
			DependencyProperty.Register(nameof(CloseButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata(null, OnButtonTextChanged));

		private Button? _primaryButton;
		private Button? _secondaryButton;
		private Button? _closeButton;

		static ContentDialog()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(typeof(ContentDialog)));
		}

		public ContentDialog()
		{
			// The owner must already be shown; the dialog is centred on the active window.
			var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != this)
				?? Application.Current?.MainWindow;
			if (owner != null && owner != this && owner.IsLoaded)
			{
				Owner = owner;
			}
		}

		public string? PrimaryButtonText
		{
			get => (string?)GetValue(PrimaryButtonTextProperty);
			set => SetValue(PrimaryButtonTextProperty, value);
		}

		public string? SecondaryButtonText
		{
			get => (string?)GetValue(SecondaryButtonTextProperty);
			set => SetValue(SecondaryButtonTextProperty, value);
		}

		public string? CloseButtonText
		{
			get => (string?)GetValue(CloseButtonTextProperty);
			set => SetValue(CloseButtonTextProperty, value);
		}

		/// <summary>
		/// Gets or sets the condition for the primary button; it is asked again whenever WPF
		/// requeries its commands, so the button follows the input. Null always allows it.
		/// </summary>
		public Func<bool>? IsValid { get; set; }

		/// <summary>
		/// Gets the button the user closed the dialog with.
		/// </summary>
		public ContentDialogResult ContentDialogResult { get; private set; } = ContentDialogResult.None;

		/// <summary>
		/// Shows the dialog modally at once and returns when it is closed, so a caller that must
		/// answer before it returns (a Closing handler) gets the result.
		/// </summary>
		public Task<ContentDialogResult> ShowAsync()
		{
			ShowDialog();
			return Task.FromResult(ContentDialogResult);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_primaryButton = GetTemplateChild("PART_PrimaryButton") as Button;
			_secondaryButton = GetTemplateChild("PART_SecondaryButton") as Button;
			_closeButton = GetTemplateChild("PART_CloseButton") as Button;

			if (_primaryButton != null)
			{
				_primaryButton.Command = new Command(() => CloseWith(ContentDialogResult.Primary), () => IsValid?.Invoke() ?? true);
			}

			if (_secondaryButton != null)
			{
				_secondaryButton.Command = new Command(() => CloseWith(ContentDialogResult.Secondary));
			}

			if (_closeButton != null)
			{
				_closeButton.Command = new Command(() => CloseWith(ContentDialogResult.None));
			}

			UpdateButtons();
		}

		private void CloseWith(ContentDialogResult result)
		{
			ContentDialogResult = result;
			DialogResult = result != ContentDialogResult.None;
		}

		private static void OnButtonTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContentDialog)d).UpdateButtons();
		}

		private void UpdateButtons()
		{
			SetButton(_primaryButton, PrimaryButtonText);
			SetButton(_secondaryButton, SecondaryButtonText);
			SetButton(_closeButton, CloseButtonText);
		}

		private static void SetButton(Button? button, string? text)
		{
			if (button == null)
			{
				return;
			}

			button.Content = text;
			button.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
		}
	}
}
