namespace solroFen.Studio.Core.Shell.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8" +
        ".0.0")]
    public sealed partial class History : global::System.Configuration.ApplicationSettingsBase {
        
        private static History defaultInstance = ((History)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new History())));
        
        public static History Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
        public global::System.Collections.Generic.List<global::solroFen.Studio.Core.Contract.Internal.Repositories.HistoryItem> SolutionHistory {
            get {
                return ((global::System.Collections.Generic.List<global::solroFen.Studio.Core.Contract.Internal.Repositories.HistoryItem>)(this["SolutionHistory"]));
            }
            set {
                this["SolutionHistory"] = value;
            }
        }
    }
}
