using System.Reflection;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Components;

/// <summary>
/// Drives the components the component manager holds: initializing calls a component's Initialize
/// method with its parameters resolved from the kernel, activating connects its contribution
/// points to the registries and deactivating disconnects them.
/// </summary>
public class ComponentActivator : IComponentActivator
{
    private readonly IComponentManager _componentManager;
    private readonly IApplicationKernel _kernel;

    public ComponentActivator(IComponentManager componentManager, IApplicationKernel kernel)
    {
        _componentManager = componentManager;
        _kernel = kernel;
    }

    public async Task InitializeAllComponentsAsync()
    {
        foreach (var component in _componentManager.GetComponents())
        {
            await InitializeComponentAsync(component);
        }
    }

    /// <summary>
    /// A component without a public Initialize method is left as it is.
    /// </summary>
    public async Task InitializeComponentAsync(IComponent component)
    {
        var initialize = component.GetType().GetMethod("Initialize", BindingFlags.Public | BindingFlags.Instance);
        if (initialize is null)
        {
            return;
        }

        var arguments = initialize.GetParameters().Select(parameter => _kernel.Resolve(parameter.ParameterType)).ToArray();
        if (initialize.Invoke(component, arguments) is Task task)
        {
            await task;
        }
    }

    public async Task ActivateAllComponentsAsync()
    {
        foreach (var component in _componentManager.GetComponents())
        {
            await ActivateComponentAsync(component);
        }
    }

    public Task ActivateComponentAsync(IComponent component)
    {
        _componentManager.RegisterContributionPoints(component);
        return Task.CompletedTask;
    }

    public void DeactivateAllComponents()
    {
        foreach (var component in _componentManager.GetComponents())
        {
            DeactivateComponent(component);
        }
    }

    public void DeactivateComponent(IComponent component)
    {
        _componentManager.UnregisterContributionPoints(component);
    }
}
