using System;

namespace TorteDex.SensorExplorer.Model.Tools.Terminal
{
    /// <summary>
    /// A named text the user sends through the terminal.
    /// </summary>
    public class CustomCommand
    {
        public CustomCommand(Guid id, string name, string commandToSend)
        {
            Id = id;
            Name = name;
            CommandToSend = commandToSend;
        }

        public Guid Id { get; private set; }

        public string Name { get; set; }

        public string CommandToSend { get; set; }
    }
}
