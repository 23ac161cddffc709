namespace solroFen.Studio.Core.Contract.Internal.Components
{
    /// <summary>
    /// Drives the lifecycle of components: initialize, then activate, and deactivate when done.
    /// </summary>
    public interface IComponentActivator
    {
        /// <summary>
        /// Asynchronously initializes all loaded components.
        /// </summary>
        Task InitializeAllComponentsAsync();

        /// <summary>
        /// Asynchronously initializes a component.
        /// </summary>
        /// <param name="component">The component to be initialized.</param>
        Task InitializeComponentAsync(IComponent component);

        /// <summary>
        /// Asynchronously activates all loaded components.
        /// </summary>
        Task ActivateAllComponentsAsync();

        /// <summary>
        /// Asynchronously activates a component.
        /// </summary>
        /// <param name="component">The component to be activated.</param>
        Task ActivateComponentAsync(IComponent component);

        /// <summary>
        /// Deactivates all loaded components.
        /// </summary>
        void DeactivateAllComponents();

        /// <summary>
        /// Deactivates a component.
        /// </summary>
        /// <param name="component">The component to be deactivated.</param>
        void DeactivateComponent(IComponent component);
    }
}
