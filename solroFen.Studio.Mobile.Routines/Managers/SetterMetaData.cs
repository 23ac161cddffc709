/*
 * Holds a required Setter paired with an Input; neither may be omitted when the object is
 * initialized.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class SetterMetaData
{
    public required Setter Setter { get; set; }
    public required Input Input { get; set; }
}
