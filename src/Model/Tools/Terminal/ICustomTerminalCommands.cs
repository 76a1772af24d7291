namespace TorteDex.SensorExplorer.Model.Tools.Terminal
{
    /// <summary>
    /// The user's own terminal commands, in the order the user keeps them.
    /// </summary>
    public interface ICustomTerminalCommands
    {
        CustomCommand[] GetCustomCommands();

        /// <summary>
        /// Adds the command at the end of the list with a new Id.
        /// </summary>
        void AddCustomCommand(CustomCommand command);

        void UpdateCustomCommand(CustomCommand command);

        void DeleteCustomCommand(CustomCommand command);

        void MoveCustomCommandUpInList(CustomCommand command);

        void MoveCustomCommandDownInList(CustomCommand command);
    }
}
