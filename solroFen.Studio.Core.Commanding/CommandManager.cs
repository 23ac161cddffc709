/*
 * Keeps a registry of commands keyed by id, wrapping each registered ICommand and its optional
 * keystroke in a PitCommand. It raises CommandRegistered or CommandUnregistered whenever an entry
 * is added or removed. Callers can look commands up, list them, or run one by id.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace solroFen.Studio.Core.Commanding
{
    public class CommandManager : ICommandRegistry, ICommandManager
    {
        private readonly Dictionary<string, PitCommand> _registry;
        public event CommandEventHandler? CommandRegistered;
        public event CommandEventHandler? CommandUnregistered;

        public CommandManager()
        {
            _registry = new Dictionary<string, PitCommand>();
        }

        public void RegisterCommand(string id, ICommand command, string keyStroke = null)
        {
            RegisterCommandCore(new CommandDefinition(id, command, keyStroke));
        }
        private void RegisterCommandCore(CommandDefinition commandDefinition)
        {
            PitCommand pitCommand = new PitCommand(commandDefinition);
            // The indexer replaces any entry already stored under this id without raising
            // CommandUnregistered for the old one, so a duplicate id produces a second
            // CommandRegistered event.
            _registry[commandDefinition.Id] = pitCommand;
            CommandRegistered?.Invoke(this, new CommandEventArgs(pitCommand));
        }

        public void UnregisterCommand(string id)
        {
            PitCommand command;
            if (_registry.TryGetValue(id, out command))
            {
                var handler = command;
                // The entry is removed before the event fires, so handlers see a registry that no
                // longer holds it; an unknown id raises no event.
                _registry.Remove(id);
                CommandUnregistered?.Invoke(this, new CommandEventArgs(handler));
            }
        }

        public PitCommand? GetCommand(string commandId)
        {
            PitCommand command;
            // A null or empty id returns null before the lookup, since Dictionary throws on a null
            // key.
            if (!string.IsNullOrEmpty(commandId) && _registry.TryGetValue(commandId, out command))
            {
                return command;
            }
            return null;
        }

        public IEnumerable<PitCommand> GetAllCommands()
        {
            // Copies the values, so the caller gets a snapshot that later registrations do not
            // change.
            return _registry.Values.ToList().AsReadOnly();
        }

        public void ExecuteCommand(string commandId)
        {
            PitCommand command = GetCommand(commandId);
            // An unknown id or a false CanExecute leaves the call doing nothing, without an error.
            if (command != null && command.CanExecute() == true)
            {
                command.Execute();
            }
        }
    }
}
