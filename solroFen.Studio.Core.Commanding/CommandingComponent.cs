/*
 * Plugs the commanding services into the host's service registry.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.Commanding
{
    public class CommandingComponent : IComponent, IServiceContributor
    {
        public string Name => typeof(CommandingComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            // Registers CommandManager under its own type and under both interfaces it implements,
            // so consumers can ask for any of the three.
            registry.RegisterService<CommandManager>();
            registry.RegisterService<Contract.Commands.ICommandManager, CommandManager>();
            registry.RegisterService<ICommandRegistry, CommandManager>();
        }
    }
}
