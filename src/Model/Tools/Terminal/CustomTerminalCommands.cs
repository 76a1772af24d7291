using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TorteDex.SensorExplorer.Model.Tools.Terminal
{
    /// <summary>
    /// The custom commands, kept in an XML file: read when created, written after every change.
    /// </summary>
    public class CustomTerminalCommands : ICustomTerminalCommands
    {
        private readonly string _file;
        private readonly List<CustomCommand> _commands = new List<CustomCommand>();

        public CustomTerminalCommands(string file)
        {
            _file = file;
            if (File.Exists(file))
            {
                // Each Command element needs an Id; a missing Id attribute makes the Guid cast
                // throw. A file that is not well-formed XML throws from Load.
                _commands.AddRange(XDocument.Load(file).Root.Elements("Command").Select(c => new CustomCommand(
                    (Guid)c.Attribute("Id"), (string)c.Attribute("Name"), (string)c.Attribute("CommandToSend"))));
            }
        }

        public CustomCommand[] GetCustomCommands()
        {
            return _commands.ToArray();
        }

        public void AddCustomCommand(CustomCommand command)
        {
            // A new Id is always given and the caller's Id is ignored, so adding the same command
            // twice makes two entries.
            _commands.Add(new CustomCommand(Guid.NewGuid(), command.Name, command.CommandToSend));
            Save();
        }

        public void UpdateCustomCommand(CustomCommand command)
        {
            // Commands are found by Id. An Id not in the list gives index -1, and the indexer
            // throws ArgumentOutOfRangeException.
            var stored = _commands[IndexOf(command)];
            stored.Name = command.Name;
            stored.CommandToSend = command.CommandToSend;
            Save();
        }

        public void DeleteCustomCommand(CustomCommand command)
        {
            _commands.RemoveAt(IndexOf(command));
            Save();
        }

        public void MoveCustomCommandUpInList(CustomCommand command)
        {
            // Swaps with the command before; for the first command, or an unknown one, the index
            // is negative and nothing moves.
            Swap(IndexOf(command) - 1);
        }

        public void MoveCustomCommandDownInList(CustomCommand command)
        {
            // Swaps with the command after; the last command does not move.
            Swap(IndexOf(command));
        }

        private int IndexOf(CustomCommand command)
        {
            return _commands.FindIndex(c => c.Id == command.Id);
        }

        /// <summary>
        /// Swaps the command at the index with the next one; nothing moves past either end.
        /// </summary>
        private void Swap(int index)
        {
            if (index < 0 || index + 1 >= _commands.Count)
            {
                return;
            }
            var command = _commands[index];
            _commands[index] = _commands[index + 1];
            _commands[index + 1] = command;
            Save();
        }

        private void Save()
        {
            // The folder may not exist yet at the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            // The whole list is rewritten in list order, which is the order the constructor reads
            // back.
            new XElement("CustomCommands", _commands.Select(c => new XElement("Command", new XAttribute("Id", c.Id),
                new XAttribute("Name", c.Name), new XAttribute("CommandToSend", c.CommandToSend)))).Save(_file);
        }
    }
}
