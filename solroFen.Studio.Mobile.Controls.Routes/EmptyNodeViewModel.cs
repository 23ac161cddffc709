/*
 * Tree entry for choosing no target; GetSelectedEndpoint returns null when it is selected.
 */
using solroFen.Studio.Mobile.Controls.Routes.Properties;

namespace solroFen.Studio.Mobile.Controls.Routes;

public class EmptyNodeViewModel : NodeViewModel
{
    public override string Icon => "EmptyIcon";

    public EmptyNodeViewModel()
    {
        Name = Translations.Empty;
    }
}
