namespace solroFen.Studio.Web.Import.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Translations {
        
        private static global::System.Resources.ResourceManager? resourceMan;
        
        private static global::System.Globalization.CultureInfo? resourceCulture;
        
        internal Translations() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("solroFen.Studio.Web.Import.Resources.Translations", typeof(Translations).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The config file '{0}' does not exist..
        /// </summary>
        internal static string ConfigFileDoesNotExist {
            get {
                return ResourceManager.GetString("ConfigFileDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder to import from does not exist..
        /// </summary>
        internal static string ConfigFolderDoesNotExist {
            get {
                return ResourceManager.GetString("ConfigFolderDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ContextMenu.
        /// </summary>
        internal static string ContextMenu {
            get {
                return ResourceManager.GetString("ContextMenu", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The config file could not be read..
        /// </summary>
        internal static string CouldNotParseConfig {
            get {
                return ResourceManager.GetString("CouldNotParseConfig", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map could not be read..
        /// </summary>
        internal static string CouldNotParseFileMap {
            get {
                return ResourceManager.GetString("CouldNotParseFileMap", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The settings file could not be read..
        /// </summary>
        internal static string CouldNotParseSettings {
            get {
                return ResourceManager.GetString("CouldNotParseSettings", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute '{0}' was not found in the class '{1}'..
        /// </summary>
        internal static string DomainAttributeNotFound {
            get {
                return ResourceManager.GetString("DomainAttributeNotFound", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map '{0}' does not exist..
        /// </summary>
        internal static string FileMapDoesNotExist {
            get {
                return ResourceManager.GetString("FileMapDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The image folder '{0}' does not exist..
        /// </summary>
        internal static string ImageFolderDoesNotExist {
            get {
                return ResourceManager.GetString("ImageFolderDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The mode '{0}' is not valid..
        /// </summary>
        internal static string InvalidRouteMode {
            get {
                return ResourceManager.GetString("InvalidRouteMode", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The landing pages folder '{0}' does not exist..
        /// </summary>
        internal static string LandingPagesFolderDoesNotExist {
            get {
                return ResourceManager.GetString("LandingPagesFolderDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu.
        /// </summary>
        internal static string MainMenuName {
            get {
                return ResourceManager.GetString("MainMenuName", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map names no config file..
        /// </summary>
        internal static string MissingConfig {
            get {
                return ResourceManager.GetString("MissingConfig", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No class is bound for the attribute '{0}'..
        /// </summary>
        internal static string MissingDomainClass {
            get {
                return ResourceManager.GetString("MissingDomainClass", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map names no image folder..
        /// </summary>
        internal static string MissingImageFolder {
            get {
                return ResourceManager.GetString("MissingImageFolder", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map names no landing pages folder..
        /// </summary>
        internal static string MissingLandingPagesFolder {
            get {
                return ResourceManager.GetString("MissingLandingPagesFolder", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No class is bound for the attribute '{0}'..
        /// </summary>
        internal static string MissingLocalClass {
            get {
                return ResourceManager.GetString("MissingLocalClass", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file map names no settings file..
        /// </summary>
        internal static string MissingSettings {
            get {
                return ResourceManager.GetString("MissingSettings", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute '{0}' uses the subclass syntax '&gt;', which is not supported..
        /// </summary>
        internal static string NoSubclassSyntax {
            get {
                return ResourceManager.GetString("NoSubclassSyntax", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no translation file for the country code '{0}'..
        /// </summary>
        internal static string NoTranslationFileForCountryCode {
            get {
                return ResourceManager.GetString("NoTranslationFileForCountryCode", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is nothing to import..
        /// </summary>
        internal static string NothingToImport {
            get {
                return ResourceManager.GetString("NothingToImport", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The settings file '{0}' does not exist..
        /// </summary>
        internal static string SettingsFileDoesNotExist {
            get {
                return ResourceManager.GetString("SettingsFileDoesNotExist", resourceCulture)!;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The import was canceled by the user..
        /// </summary>
        internal static string UserCanceled {
            get {
                return ResourceManager.GetString("UserCanceled", resourceCulture)!;
            }
        }
    }
}
