/*
 * Wraps a late-bound automation application's command collection so callers can check, look up and
 * toggle commands by name. FFCommandsAdapter takes the Commands object from the application
 * adapter, and its indexer wraps each found item in an FFCommandAdapter that forwards Enabled to
 * it.
 */
namespace BelteRel.Common.Classic
{
    public class FFCommandAdapter
    {
        dynamic _oleCommand;
        FFCommandsAdapter _commands;

        internal FFCommandAdapter(FFCommandsAdapter commands, dynamic oleCommand)
        {
            this._commands = commands;
            this._oleCommand = oleCommand;
        }

        public bool Enabled
        {
            get
            {
                return this._oleCommand.Enabled;
            }
            set
            {
                this._oleCommand.Enabled = value;
            }
        }
    }

    public class FFCommandsAdapter
    {
        dynamic _oleCommands;

        internal FFCommandsAdapter(FFApplicationAdapter appAdapter)
        {
            this._oleCommands = ((dynamic)appAdapter.OleApplication).Commands;
        }

        public bool ExistCommand(string commandName)
        {
            return this._oleCommands.ExistCommand(commandName);
        }

        public bool SetEnabled(string commandName, bool enabled)
        {
            // The flag is sent as 1 or 0, and only a returned string of "1" counts as success.
            string result = this._oleCommands.Enabled(commandName, enabled ? 1 : 0);
            return result == "1";
        }

        public bool GetEnabled(string commandName)
        {
            // The same Enabled call with just the name reads the state; its dynamic result is
            // converted to bool at run time.
            return this._oleCommands.Enabled(commandName);
        }

        public FFCommandAdapter this[string commandName]
        {
            get
            {
                var command = this._oleCommands.Item(commandName);
                // An unknown command gives null instead of an adapter.
                if (command != null)
                {
                    return new FFCommandAdapter(this, command);
                }

                return null;
            }
        }
    }
}
