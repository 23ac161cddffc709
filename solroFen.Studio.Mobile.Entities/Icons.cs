namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// The icon keys of the core catalogue under the names the mobile entities use ("ActionIcon" for
/// Icons.Action). The other keys are reached through the base class.
/// </summary>
internal class Icons : Core.Contract.Icons
{
    public const string ActionIcon = Action;
    public const string AddFileIcon = AddFile;
    public const string AndIcon = And;
    public const string BarChartIcon = BarChart;
    public const string CaseIcon = Case;
    public const string CellIcon = Cell;
    public const string DataEdgeIcon = DataEdge;
    public const string DonutChartIcon = DonutChart;
    public const string DynamicIcon = Dynamic;
    public const string EdgeIcon = Edge;
    public const string EditEntityIcon = EditEntity;
    public const string EqualityIcon = Equality;
    public const string ExistsInCollectionIcon = ExistsInCollection;
    public const string FieldIcon = Field;
    public const string FindEntityIcon = FindEntity;
    public const string FormIcon = Form;
    public const string FunctionIcon = Function;
    public const string GetAttributeIcon = GetAttribute;
    public const string GetEntityIcon = GetEntity;
    public const string LabelIcon = Label;
    public const string NewEntityIcon = NewEntity;
    public const string RouteIcon = Route;
}
