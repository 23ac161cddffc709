/*
 * Tree view with no members beyond those of View.
 */
namespace solroFen.Studio.Mobile.Json;

public class TreeView : View
{
}
