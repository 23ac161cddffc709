namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the templates that show properties of type T in the property explorer.
	/// </summary>
	public interface IPropertyTemplateRegistry
	{
		void RegisterPropertyTemplate<T>(string id, object dataTemplate);

		void UnregisterPropertyTemplate(string id);
	}
}
