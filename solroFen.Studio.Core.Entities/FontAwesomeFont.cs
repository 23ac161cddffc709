/*
 * Enumerates four font style variants: Regular, Solid, Light and Thin.
 */
namespace solroFen.Studio.Core.Entities;
public enum FontAwesomeFont
{
    Regular,
    Solid,
    Light,
    Thin
}
