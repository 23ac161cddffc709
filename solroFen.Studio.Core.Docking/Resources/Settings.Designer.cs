using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Docking.Resources;

[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
internal sealed partial class Settings : ApplicationSettingsBase
{
    private static Settings defaultInstance = (Settings) Synchronized(new Settings());

    public static Settings Default => defaultInstance;

    [UserScopedSetting]
    [SettingsProvider(typeof(StudioSettingsProvider))]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string WindowLayout
    {
        get => (string) this["WindowLayout"];
        set => this["WindowLayout"] = value;
    }
}
