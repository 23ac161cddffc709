using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.FontAwesome;

/// <summary>
/// The icon names offered by the picker, narrowed by the search text, and the chosen glyph and
/// font style; starts at the existing icon.
/// </summary>
public class IconPickerViewModel : ObservableObject
{
    private static readonly string[] AllNames = Enum.GetNames<FontAwesomeValue>().Where(n => n != nameof(FontAwesomeValue.None)).ToArray();

    private string _searchText = string.Empty;
    private string? _selectedName;
    private FontAwesomeFont _selectedFont;

    public IconPickerViewModel(FontAwesomeIcon? existingIcon)
    {
        // Names that share a glyph are aliases; the one the enum reports is preselected.
        _selectedName = existingIcon is null || existingIcon.Value == FontAwesomeValue.None ? null : existingIcon.Value.ToString();
        _selectedFont = existingIcon?.Font ?? FontAwesomeFont.Solid;
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            if (SetProperty(ref _searchText, value ?? string.Empty))
            {
                RaisePropertyChanged(nameof(Names));
            }
        }
    }

    /// <summary>
    /// The names that contain the search text, ignoring case.
    /// </summary>
    public IEnumerable<string> Names => AllNames.Where(n => n.Contains(SearchText, StringComparison.OrdinalIgnoreCase));

    public string? SelectedName
    {
        get => _selectedName;
        set => SetProperty(ref _selectedName, value);
    }

    public IEnumerable<FontAwesomeFont> Fonts => Enum.GetValues<FontAwesomeFont>();

    public FontAwesomeFont SelectedFont
    {
        get => _selectedFont;
        set => SetProperty(ref _selectedFont, value);
    }

    /// <summary>
    /// A new icon of the selected glyph and font; null while no glyph is selected.
    /// </summary>
    public FontAwesomeIcon? ChosenIcon => SelectedName is null
        ? null
        : new FontAwesomeIcon { Value = Enum.Parse<FontAwesomeValue>(SelectedName), Font = SelectedFont };
}
