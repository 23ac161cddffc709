namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute property templates.
	/// </summary>
	public interface IPropertyTemplateContributor
	{
		void RegisterPropertyTemplates(IPropertyTemplateRegistry registry);

		void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry);
	}
}
