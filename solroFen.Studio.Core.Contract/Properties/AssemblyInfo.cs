using System.Windows;

// The default styles of the contract controls (ContentDialog, WizardWindow, ReferenceControl) are
// in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
