namespace solroFen.Studio.Core.Shell.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8" +
        ".0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainWindowPlacement {
            get {
                return ((string)(this["MainWindowPlacement"]));
            }
            set {
                this["MainWindowPlacement"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOpenSolutionLocation {
            get {
                return ((string)(this["LastOpenSolutionLocation"]));
            }
            set {
                this["LastOpenSolutionLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WebserviceUrl {
            get {
                return ((string)(this["WebserviceUrl"]));
            }
            set {
                this["WebserviceUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WebserviceUser {
            get {
                return ((string)(this["WebserviceUser"]));
            }
            set {
                this["WebserviceUser"] = value;
            }
        }
    }
}
