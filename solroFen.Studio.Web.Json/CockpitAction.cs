/*
 * An action used by tiles and chart buttons. It adds nothing to Action.
 */
namespace solroFen.Studio.Web.Json;

public class CockpitAction : Action
{
}
