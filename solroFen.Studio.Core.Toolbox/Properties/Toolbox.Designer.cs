namespace solroFen.Studio.Core.Toolbox.Properties
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
	internal sealed partial class Toolbox : global::System.Configuration.ApplicationSettingsBase
	{
		private static Toolbox defaultInstance = ((Toolbox)(global::System.Configuration.SettingsBase.Synchronized(new Toolbox())));

		public static Toolbox Default {
		    get {
		        return defaultInstance;
		    }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.SettingsProviderAttribute(typeof(global::solroFen.Studio.Core.Contract.StudioSettingsProvider))]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string[] CollapsedCategories {
		    get {
		        return ((string[])(this["CollapsedCategories"]));
		    }
		    set {
		        this["CollapsedCategories"] = value;
		    }
		}
	}
}
