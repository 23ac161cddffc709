/*
 * Holds a required field together with an optional translation for that field.
 */
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

class FieldMetaData
{
	public required Field Field { get; set; }
	public Translation? Translation { get; set; }
}
