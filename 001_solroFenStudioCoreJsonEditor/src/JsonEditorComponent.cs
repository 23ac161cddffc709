using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.JsonEditor;

public class JsonEditorComponent : IComponent
{
    /// <summary>
    /// This fixed string is the component's identifier, independent of the namespace.
    /// </summary>
    public string Name => "Pit.Studio.JsonEditor";
}
