using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FontAwesome.Properties;

namespace solroFen.Studio.Core.FontAwesome;

/// <summary>
/// Picks a Font Awesome icon (glyph and font style) in a modal dialog; the select function of a
/// <see cref="Reference{T}"/> of <see cref="FontAwesomeIcon"/>.
/// </summary>
public class IconSelector
{
    /// <summary>
    /// Returns Canceled when the dialog is closed without confirmation. A confirmed choice gives a
    /// one-element list: the new icon, or null when no glyph was chosen.
    /// </summary>
    public SelectResult<FontAwesomeIcon> SelectIcon(FontAwesomeIcon? existingIcon)
    {
        var viewModel = new IconPickerViewModel(existingIcon);
        var dialog = new ContentDialog
        {
            Title = Translations.ChooseIcon,
            Content = new IconPicker { DataContext = viewModel },
            PrimaryButtonText = Translations.ChooseAccessText,
            CloseButtonText = Translations.CancelAccessText,
        };

        if (dialog.ShowDialog() == true && dialog.ContentDialogResult == ContentDialogResult.Primary)
        {
            return new SelectResult<FontAwesomeIcon>([viewModel.ChosenIcon]);
        }

        return SelectResult<FontAwesomeIcon>.Canceled;
    }
}
