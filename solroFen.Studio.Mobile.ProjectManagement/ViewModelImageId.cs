namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// The icon keys of the core catalogue under the names the project view models use
/// ("AttributeIcon" for Icons.Attribute).
/// </summary>
internal class ViewModelImageId : Core.Contract.Icons
{
    public const string ActionIcon = Action;
    public const string AttributeIcon = Attribute;
    public const string AttributeExtensionIcon = AttributeExtension;
    public const string ClassIcon = Class;
    public const string DeleteIcon = Delete;
    public const string ExcludeIcon = Exclude;
    public const string ImageIcon = Image;
    public const string LabelIcon = Label;
    public const string LockIcon = Lock;
    public const string PropertiesIcon = Properties;
    public const string SettingsIcon = Settings;
}
