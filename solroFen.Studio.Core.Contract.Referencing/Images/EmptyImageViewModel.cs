/*
 * Placeholder list item for choosing no image, shown with the translated Empty text.
 */
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

public class EmptyImageViewModel : ImageViewModel
{
    public EmptyImageViewModel()
    {
        Name = Translations.Empty;
    }
}
