namespace solroFen.Studio.Core.Contract.Internal.Components
{
    /// <summary>
    /// Holds the loaded components and wires their services and contribution points into the host.
    /// </summary>
    public interface IComponentManager
    {
        /// <summary>
        /// Gets all loaded components.
        /// </summary>
        IEnumerable<IComponent> GetComponents();

        /// <summary>
        /// Adds a component to the list of loaded components.
        /// </summary>
        /// <param name="component">The component to be added.</param>
        void AddComponent(IComponent component);

        /// <summary>
        /// Removes a component from the list of loaded components.
        /// </summary>
        /// <param name="component">The component to be removed.</param>
        void RemoveComponent(IComponent component);

        /// <summary>
        /// Registers the services provided by a component.
        /// </summary>
        /// <param name="component">The component that provides services.</param>
        void RegisterServices(IComponent component);

        /// <summary>
        /// Registers the contributions points which are contributed by a component.
        /// </summary>
        /// <param name="component">The component that has contributions points.</param>
        void RegisterContributionPoints(IComponent component);

        /// <summary>
        /// Unregisters the contributions points which are contributed by a component.
        /// </summary>
        /// <param name="component">The component that has contributions points.</param>
        void UnregisterContributionPoints(IComponent component);
    }
}
